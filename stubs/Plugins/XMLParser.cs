// Stand-in for the UnifyCommunity lightweight XML parser (XMLParser, XMLNode, XMLNodeList), parsing with System.Xml into
// that parser's shape: an XMLNode is a Hashtable where node["_text"] is the element's text, node["@attr"] an attribute
// and node["tag"] the XMLNodeList of child elements named tag. Parse returns a document node whose list under the root
// element's name holds the root (doc["data"][0]).
using System.Collections;
using System.Text;
using System.Xml;

public class XMLNode : Hashtable {
}

public class XMLNodeList : ArrayList {
}

public class XMLParser {
	public XMLNode Parse(string content) {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(content.TrimStart('\uFEFF'));
		XMLNode root = new XMLNode();
		root["_text"] = "";
		Add(root, doc.DocumentElement);
		return root;
	}

	private static void Add(XMLNode parent, XmlElement element) {
		XMLNode node = new XMLNode();
		StringBuilder text = new StringBuilder();
		foreach (XmlAttribute attribute in element.Attributes) {
			node["@" + attribute.Name] = attribute.Value;
		}
		foreach (XmlNode child in element.ChildNodes) {
			if (child is XmlElement) {
				Add(node, (XmlElement)child);
			} else if (child is XmlText || child is XmlCDataSection) {
				text.Append(child.Value);
			}
		}
		node["_text"] = text.ToString().Trim();
		XMLNodeList list = parent[element.Name] as XMLNodeList;
		if (list == null) {
			parent[element.Name] = list = new XMLNodeList();
		}
		list.Add(node);
	}
}
