// Animation layers, as the other animation scripts set them
public enum AnimationBlendLayerIndex {
	SINGLE_MOVEMENT_ACTION = 15,
	SINGLE_ACTION = 20
}
