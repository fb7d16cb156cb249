public interface IPromocode
{
	void Init(bool isInGame);
}
