public interface IHowTo
{
	void Init();
}
