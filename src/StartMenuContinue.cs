/*
 * Wraps a given MovieClip as a BUFAsset by passing it to the base constructor.
 */
using pumpkin.display;
using UnityEngine;

public class StartMenuContinue : BUFAsset
{
    private MovieClip btn_continue;
    private MovieClip mc_warriorName;
    private MovieClip mc_gameDescription;

    public StartMenuContinue(MovieClip _display)
        : base(_display)
    {
    }
}
