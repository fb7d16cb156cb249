public interface IRegister
{
	void Init();
}
