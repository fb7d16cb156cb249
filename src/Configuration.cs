/*
 * Static store of parsed XML config files loaded from Resources and keyed by id, with one optional
 * default file whose "data" node serves lookups made without an id. Init must run before LoadFile,
 * and each LoadFile ends by calling Singletons.Init.
 */
using System.Collections.Generic;
using UnityEngine;

public class Configuration {
	
	private static Dictionary<string, XMLNode> xmlById;
	private static XMLNode defaultXml;
	private static XMLParser xmlParser;

	private static WWW webloader;

	public Configuration() {}

	public static void Init() {
		xmlParser = new XMLParser();
		xmlById = new Dictionary<string, XMLNode>();
	}
	
	// Load
	public static bool LoadFile(string path, string xmlId, bool isDefault = false) {

		XMLNode xml;
		TextAsset srcTxt = Resources.Load(path) as TextAsset;

		xml = xmlParser.Parse(srcTxt.text);

		// Dictionary.Add throws if the same id is loaded twice.
		xmlById.Add(xmlId, xml);
		if (isDefault) {
			if (defaultXml == null) {
				defaultXml = xml;
				// Only the first default is kept, and only its "data" node is stored, so default
				// lookups omit the "data>" prefix.
				defaultXml = XMLUtil.GetUniqueNode(defaultXml, "data");
			} else {
				Debug.LogWarning("Localization::LoadFile - Cannot set xml '" + xmlId + "' as default file because there's already a default xml defined.");
			}
		}

		Singletons.Init();

		return true;
	}

	// Get
	public static string GetConfig(string path, string id, string XMLid = null) {
		// With an id the whole document was stored, so the path is prefixed with "data>".
		XMLNode node = XMLid == null ? XMLUtil.GetUniqueNode(defaultXml, path) : XMLUtil.GetUniqueNode(xmlById[XMLid], "data>" + path);
		return XMLUtil.GetNodeValue(node, id);
	}
}
