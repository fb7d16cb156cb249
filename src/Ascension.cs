/*
 * Component that tags its object with one ascension type and a modifier. A static lookup maps the
 * names Darkness, Light and Crystal to types, and Start warns when the modifier is negative.
 */
using UnityEngine;

public class Ascension : MonoBehaviour {
	public enum ASCENSION_TYPE
	{
		NONE	= 1,
		LIGHT   = 2,
		DARKNESS= 4,
        CRYSTAL  = 8
	};
	public ASCENSION_TYPE ascensionType = ASCENSION_TYPE.NONE;
	public float modifier;
	
	public static ASCENSION_TYPE GetAscenstionType(string ascension) 
	{
		switch(ascension) 
		{
		case "Darkness": 
			return ASCENSION_TYPE.DARKNESS;
		case "Light": 
			return ASCENSION_TYPE.LIGHT;
        case "Crystal":
            return ASCENSION_TYPE.CRYSTAL;
		// Any other string, including a different casing, gives NONE.
		default:
			return ASCENSION_TYPE.NONE;
		}
	}

	void Start(){
		if(this.modifier < 0) {
			Debug.LogWarning("Ascension modifier on armor named '" + this.name + "' inside of '" + this.transform.parent.name + "' should be higher than 0.");
		}
	}
	
	void Update () {
	}
}
