/*
 * Shows the tutorial spinner through the menu singleton when triggered, then enables every
 * assigned collider.
 */
using UnityEngine;

public class ActivateCollider : ScriptTrigger{

    public Collider[] colliders;

    public override void StartScript(){
        Singletons.menu.ShowTutorialSpinner();
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = true;
        }
    }
    
}
