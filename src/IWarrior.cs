public interface IWarrior
{
	void Init(bool isFromStart);
}
