/*
 * Keeps the list of open prompts. ChangeMainView builds a prompt by reflection and adds it on top
 * of the PROMPT layer without closing any other. The closing event disposes and detaches a prompt
 * only when it is in this list.
 */
using System;
using System.Collections.Generic;
using pumpkin.display;
using UnityEngine;
using System.Reflection;

public class PromptManager {
	private List<BUFContainer> promptList = new List<BUFContainer>();

	public PromptManager() {
		BUFContainer.OnClosingHandler += OnClosePrompt;
	}

	private void OnDestroy() {
		BUFContainer.OnClosingHandler -= OnClosePrompt;
	}

	private void OnClosePrompt( BUFContainer currentContainer ) {

		for ( int i = 0; i < promptList.Count; i++) {
			if ( currentContainer == promptList[i] ) {
				promptList.Remove( currentContainer );
				currentContainer.Dispose();

				if ( currentContainer.parent == ELayer.PROMPT ) {
					ELayer.PROMPT.removeChild( currentContainer );
				}
			}
		}
	}
	
	public object ChangeMainView(Type type, params object[] objects) {
		try {
			// A missing parameterless constructor makes GetConstructor return null and the Invoke
			// throw, which the catch below handles.
			var obj = type.GetConstructor(new Type[]{}).Invoke(new object[]{});

			BUFContainer prompt = (BUFContainer)obj;
			promptList.Add( prompt );
			// SetData runs after the constructor, so constructors cannot see the arguments.
			prompt.SetData( objects );
			ELayer.PROMPT.addChild( prompt );

			return obj;
		}
		catch (Exception e){

			Debug.LogError("Couldn't create a new prompt. Error: " + e.Message + "\n" + e.ToString());

			return null;
		}
	}
}
