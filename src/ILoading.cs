public interface ILoading
{
	void Init();
}
