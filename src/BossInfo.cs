// One phase of a boss: attack weights, used until the health falls to healthRemaining
[System.Serializable]
public class BossInfo {

	public int		attackFrequence;
	public int		chargedAttackFrequence;
	public int		spinnerAttackFrequence;
	public float	healthRemaining;
}
