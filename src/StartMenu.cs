/*
 * Opens the start menu through the shared menu singleton when the scene starts.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour
{
    private void Start()
    {
        Singletons.menu.ShowStartMenu(false);
    }
}
