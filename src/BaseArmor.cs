/*
 * Armor component that caches the Ascension components on its own object and splits them by
 * modifier: below 1 counts as protection, 1 or above as weakness. Unequip destroys the whole armor
 * object.
 */
using UnityEngine;

public class BaseArmor : MonoBehaviour {
	public bool isEbonite = false;
	private Ascension[] myAscensions;
	public Ascension[] Ascensions {
		get {
			// The components are queried again whenever the cache is null or empty, so ascensions
			// added after an empty lookup are still found.
			if(myAscensions == null || (myAscensions != null && myAscensions.Length == 0)) {
				myAscensions = this.GetComponents<Ascension>();
			}
			return myAscensions;
		}
	}
	
	public Ascension ProtectionAscension {
		get {
			Ascension[] ascensions = this.Ascensions;
			for(int i = 0; i < ascensions.Length; i++) {
				// Returns the first match in component order; for example, modifiers [1.5, 0.5]
				// give the 0.5 one, and the result is null if none is below 1.
				if(ascensions[i].modifier < 1f) {
					return ascensions[i];
				}
			}
			return null;
		}
	}
	
	public Ascension WeaknessAscension {
		get {
			Ascension[] ascensions = this.Ascensions;
			for(int i = 0; i < ascensions.Length; i++) {
				if(ascensions[i].modifier >= 1f) {
					return ascensions[i];
				}
			}
			return null;
		}
	}

    /// <summary>
    /// Expects a protection ascension to exist; an unrecognized string leaves the type unchanged.
    /// </summary>
    public void SetProtectionAscension(string ascensionString) {
        switch (ascensionString)
        {
            case "Darkness":
                this.ProtectionAscension.ascensionType = Ascension.ASCENSION_TYPE.DARKNESS;
                break;
            case "Light":
                this.ProtectionAscension.ascensionType = Ascension.ASCENSION_TYPE.LIGHT;
                break;
            case "Crystal":
                this.ProtectionAscension.ascensionType = Ascension.ASCENSION_TYPE.CRYSTAL;
                break;
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	public virtual void Unequip() {
		Destroy(this.gameObject);

	}

}
