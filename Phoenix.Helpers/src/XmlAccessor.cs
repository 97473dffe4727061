/*
 * Reads one string from an XML file by loading the file fresh on each call, selecting nodes with
 * an XPath, and returning the first non-null result from a per-node matcher. Either the node's own
 * text or its value attribute is returned.
 */
using System.Xml;

namespace Phoenix.Helpers
{
    public static class XmlAccessor
    {
        delegate string NodeProcess(XmlNode node);

        public static string GetElement(string fullPath, string key, string xpath)
        {
            return Get(fullPath, xpath, delegate(XmlNode node) {
                // Matches on the element's tag name and returns its full inner text.
                if (node.Name == key) {
                    return node.InnerText;
                }
    
                return null;
            });
        }

        public static string GetKey(string fullPath, string key, string xpath)
        {
            return Get(fullPath, xpath, delegate(XmlNode node) {
                // Each selected node needs key and value attributes, or the lookup throws.
                if (node.Attributes["key"].Value == key) {
                    return node.Attributes["value"].Value;
                }
    
                return null;
            });
        }

        private static string Get(string fullPath, string xpath, NodeProcess action)
        {
            var doc = new XmlDocument();
            // Without a resolver, external resources referenced by the file are not fetched.
            doc.XmlResolver = null;
            doc.Load(fullPath);
            var nodeList = doc.SelectNodes(xpath);
            foreach (XmlNode node in nodeList) {
                var result = action(node);
                // A null result means no match, so the scan continues; null is returned if nothing
                // matches.
                if (result != null) {
                    return result;
                }
            }

            return null;
        }
    }
}
