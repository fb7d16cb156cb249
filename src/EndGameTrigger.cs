/*
 * Ends the game: it reports completion, removes player control, flags the save as finished if one
 * exists, and shows the end screen six seconds later.
 */
using UnityEngine;

public class EndGameTrigger : ScriptTrigger 
{
	public override void StartScript()
	{
		Singletons.userManager.SendFinishGame();
		
		Singletons.player.RemoveControl(0);
		if(Singletons.userManager.saveGame != null)
			Singletons.userManager.saveGame.finishedGame = true;
		
		Invoke("ShowEndScreen", 6);
	}
	
	public void ShowEndScreen()
	{
		Singletons.menu.ShowEnd();
	}
}
