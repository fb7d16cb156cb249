/*
 * Base for wrappers that hold a movie clip in display and can dispatch their own events.
 */
using pumpkin.display;
using pumpkin.events;

public class BUFAsset : EventDispatcher {
	public MovieClip display;

	public BUFAsset() {}

	public BUFAsset(MovieClip _display) {
		display = _display;
	}
}
