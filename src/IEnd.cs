public interface IEnd
{
	void Init();
}
