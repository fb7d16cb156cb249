public interface ILogin
{
	void Init();
}
