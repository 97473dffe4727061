using System;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    /// <summary>
    /// Defines UI macro repository for data management.
    /// </summary>
    public class MacroRepository : Repository<Macro>, IMacroRepository
    {
        /// <summary>
        /// Initializes a new instance of <code>MacroRepository</code>.
        /// </summary>
        public MacroRepository()
            : base("Macro", "Title")
        {
        }

        /// <summary>
        /// Determines if the given item is reference elsewhere.
        /// </summary>
        /// <param name="item">The item to analyze.</param>
        /// <returns>True if the item is not accessible (being used elsewhere), otherwise False.</returns>
        public override Boolean IsReferenced(Macro item)
        {
            // Macros are never reported as referenced, so nothing blocks their deletion.
            return false;
        }
    }
}
