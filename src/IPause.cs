public interface IPause
{
	void Init();
}
