public interface IOptions
{
	void Init();
}
