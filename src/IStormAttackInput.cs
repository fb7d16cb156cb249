public interface IStormAttackInput
{
	bool GetStormAttackInput();
}
