public static class ReferenceManager {

	public const string PROMPT_REGISTER_ASSET = "60-Swf/GameRegister.swf:prompt_Register";
}
