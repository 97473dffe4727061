// Stand-in for StructureMap 2's static ObjectFactory (gone in StructureMap 4): one process-wide
// StructureMap 4 Container that does the registering and resolving.
using System;

namespace StructureMap
{
    public static class ObjectFactory
    {
        private static readonly Container container = new Container();

        public static void Configure(Action<ConfigurationExpression> configure)
        {
            container.Configure(configure);
        }

        public static T GetInstance<T>()
        {
            return container.GetInstance<T>();
        }
    }
}
