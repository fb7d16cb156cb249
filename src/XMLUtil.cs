using System.Collections;

// Helpers over XMLParser's nodes: a node is a table of its child lists by tag, "_text" being its text
public static class XMLUtil {

	// "a>b": the first <a> child, then its first <b> child; null when one is missing
	public static XMLNode GetUniqueNode(XMLNode node, string path) {
		foreach (string tag in path.Split('>')) {
			if (node == null) {
				return null;
			}
			ArrayList children = node[tag] as ArrayList;
			node = children != null && children.Count > 0 ? children[0] as XMLNode : null;
		}
		return node;
	}

	// Text of the child element <id>; null when there is no such child
	public static string GetNodeValue(XMLNode node, string id) {
		XMLNode child = GetUniqueNode(node, id);
		if (child == null) {
			return null;
		}
		return child["_text"] as string ?? string.Empty;
	}
}
