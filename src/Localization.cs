using System.Collections.Generic;
using UnityEngine;

// String tables (xml/localization/<lang>/common): <data><Section><key>text</key></Section></data>
public static class Localization {

	private static Dictionary<string, XMLNode> xmlById;
	private static XMLNode defaultXml;
	private static XMLParser xmlParser;

	public static void Init() {
		xmlParser = new XMLParser();
		xmlById = new Dictionary<string, XMLNode>();
	}

	// Loading the same id again (another language) replaces it, and the default with it
	public static bool LoadFile(string path, string xmlId, bool isDefault = false) {
		TextAsset srcTxt = Resources.Load(path) as TextAsset;
		if (srcTxt == null) {
			Debug.LogWarning("Localization::LoadFile - Cannot find '" + path + "'");
			return false;
		}

		XMLNode xml = xmlParser.Parse(srcTxt.text);
		xmlById[xmlId] = xml;
		if (isDefault) {
			defaultXml = XMLUtil.GetUniqueNode(xml, "data");
		}
		return true;
	}

	// A missing key gives the key itself (with a warning), or string.Empty when keyAsFallback is false
	public static string Localize(string section, string key, bool keyAsFallback = true, string xmlId = null) {
		XMLNode node = xmlId == null ? XMLUtil.GetUniqueNode(defaultXml, section) : XMLUtil.GetUniqueNode(xmlById[xmlId], "data>" + section);
		string text = XMLUtil.GetNodeValue(node, key);
		if (text != null) {
			return text;
		}
		if (!keyAsFallback) {
			return string.Empty;
		}
		Debug.LogWarning("Localization::Localize - Missing key '" + section + "/" + key + "'");
		return key;
	}
}
