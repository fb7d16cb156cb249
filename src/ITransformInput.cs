public interface ITransformInput
{
	bool GetTransformationInput();
}
