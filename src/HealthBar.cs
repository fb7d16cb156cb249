/*
 * Scales the life clip horizontally to show current health as a fraction of maximum health, inside
 * a bar that is 0.15 wider for each health upgrade. AddHealth, RemoveHealth and SetHealth change
 * the value, clamp it, and then redraw through UpdateBarDisplay. Init sets both current and
 * maximum health before the first meaningful draw.
 */
using pumpkin.display;
using pumpkin.events;

public class HealthBar : BUFAsset
{
    private int maxHealth;
    private int currentHealth;

    private float backgroundScale;
    private float fillScale;

    private float widthLife;

    private MovieClip mc_life;
    private MovieClip mc_full;
    private MovieClip mc_border;

    public HealthBar(MovieClip _display) : base(_display)
    {
        mc_life = display.getChildByName<MovieClip>("mc_life");
        mc_full = display.getChildByName<MovieClip>("mc_full");
        mc_border = display.getChildByName<MovieClip>("mc_border");

        // For example, with healthUpgradeCurrent 2 the border scale is 1.32 and the fill scale is
        // 1.30. The extra 0.02 lets the border frame the fill.
        backgroundScale = 1.02f + 0.15f * Singletons.inventory.healthUpgradeCurrent;
        fillScale = 1f + 0.15f * Singletons.inventory.healthUpgradeCurrent;

        mc_border.scaleX = backgroundScale;
        mc_full.scaleX = fillScale;
        mc_life.scaleX = fillScale;
    }

    public void Init(int _maxHealth)
    {
        maxHealth = currentHealth = _maxHealth;
        UpdateBarDisplay();
    }

    public void IncreaseMaxHealth(int _value)
    {
        maxHealth += _value;
        // Each call widens the bar by one upgrade step, whatever the value of _value.
        backgroundScale += 0.15f;
        fillScale += 0.15f;
        mc_border.scaleX = backgroundScale;
        mc_full.scaleX = fillScale;
        UpdateBarDisplay();
    }

    public void AddHealth(int nbHealth)
    {
        currentHealth += nbHealth;
        if (currentHealth > maxHealth) currentHealth = maxHealth;
        UpdateBarDisplay();
    }

    public void RemoveHealth(int nbHealth)
    {
        currentHealth -= nbHealth;
        if (currentHealth < 0) currentHealth = 0;
        UpdateBarDisplay();

    }

    public void SetHealth(int nbHealth)
    {
        // Only the lower bound is clamped here; unlike AddHealth, values above maxHealth are kept.
        if (nbHealth < 0) nbHealth = 0;
        currentHealth = nbHealth;
        UpdateBarDisplay();
    }

    private void UpdateBarDisplay()
    {
        // For example, 30 of 60 health with fillScale 1.15 gives a scaleX of 0.575.
        widthLife = currentHealth / (float)maxHealth * fillScale;
        mc_life.scaleX = widthLife;
    }
}
