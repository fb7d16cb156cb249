/*
 * Holds the one current full-screen view. ChangeMainView builds the new view by reflection before
 * touching the old one, so a failed build leaves the old view in place. A closing event for the
 * current view disposes it and detaches it from the VIEW layer.
 */
using System;
using UnityEngine;
using pumpkin.display;

public class ViewManager {
	private BUFContainer currentView;

	public ViewManager() {
		BUFContainer.OnClosingHandler += OnCloseView;
	}

	private void OnDestroy() {
		BUFContainer.OnClosingHandler -= OnCloseView;
	}
	
	private void OnCloseView( BUFContainer currentContainer ) {
		// Closing events from other containers, such as prompts, are ignored here.
		if ( currentContainer == currentView ) {
			currentContainer.Dispose();

			if ( currentContainer.parent == ELayer.VIEW ) {
				ELayer.VIEW.removeChild( currentContainer );
			}
		}
	}
	
	public object ChangeMainView(Type type, params object[] objects) {
		try {
			var obj = type.GetConstructor(new Type[]{}).Invoke( new object[]{} );
			BUFContainer view = (BUFContainer)obj;
			view.SetData( objects );

			// The old view is disposed only after the new one has been fully built.
			if ( currentView != null ) {
				currentView.Dispose();

				if ( currentView.parent == ELayer.VIEW ) {
					ELayer.VIEW.removeChild( currentView );
				}
			}

			currentView = view;
			ELayer.VIEW.addChild( currentView );

			return obj;
		}
		catch (Exception e){
			
			Debug.LogError("Couldn't create a new view. Won't destroy current view. Error: " + e.Message + "\n" + e.ToString());
			
			return null;
		}
	}
	
}
