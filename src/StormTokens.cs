/*
 * Shows up to five token clips. A slot is visible while it is within capacity, and shows its "on"
 * frame while it is filled. nbTokens counts the filled slots from the left, and maxTokens is the
 * capacity, which upgrades raise up to MAX_TOKENS.
 */
using pumpkin.display;
using pumpkin.events;

public class StormTokens : BUFAsset
{
    private const int MAX_TOKENS = 5;

    private MovieClip token1;
    private MovieClip token2;
    private MovieClip token3;
    private MovieClip token4;
    private MovieClip token5;

    private MovieClip[] tokens;

    private int nbTokens;
    private int maxTokens;

    public StormTokens(MovieClip _display) : base(_display)
    {
        token1 = display.getChildByName<MovieClip>("mc_token1");
        token2 = display.getChildByName<MovieClip>("mc_token2");
        token3 = display.getChildByName<MovieClip>("mc_token3");
        token4 = display.getChildByName<MovieClip>("mc_token4");
        token5 = display.getChildByName<MovieClip>("mc_token5");

        tokens = new MovieClip[]
        {
            token1,
            token2,
            token3,
            token4,
            token5
        };

        // Initial capacity comes from Inventory.stormTokenMax; the loop in SetMaxToken touches at
        // most the five clips.
        SetMaxToken(Inventory.stormTokenMax);
    }

    public void SetMaxToken(int _maxTokens)
    {
        maxTokens = _maxTokens;

        for (int i = 0; i < tokens.Length; i++)
        {
            if (i < maxTokens)
                tokens[i].visible = true;
            else
                tokens[i].visible = false;

            // Every slot, hidden or not, is reset to "off"; nbTokens itself is not reset.
            tokens[i].gotoAndStop("off");
        }
    }

    public void ConsumeToken()
    {
        // Turns off the highest filled slot. For example, with nbTokens 3, tokens[2] goes off and
        // the count drops to 2; at 0 nothing changes and the count stays 0.
        if (nbTokens - 1 > -1)
        {
            tokens[nbTokens - 1].gotoAndStop("off");
        }

        nbTokens--;

        if (nbTokens < 0)
            nbTokens = 0;
    }

    public void AddToken()
    {
        nbTokens++;

        // At capacity, the count stays the same and the top slot is set to "on" again.
        if (nbTokens > maxTokens)
            nbTokens = maxTokens;

        tokens[nbTokens - 1].gotoAndStop("on");
    }

    public void SetToken(int _nbToken)
    {
        // The count is stored without clamping; the loop updates only the slots within maxTokens.
        nbTokens = _nbToken;

        for (int i = 0; i < maxTokens; i++)
        {
            if (i < nbTokens)
                tokens[i].gotoAndStop("on");
            else
                tokens[i].gotoAndStop("off");
        }
    }

    public void AddTokenUpgrade()
    {
        // For example, capacity 3 becomes 4 and tokens[3] is made visible; at 5 the capacity stays
        // and tokens[4] is shown again. The new slot keeps its current frame.
        maxTokens++;
        if (maxTokens > MAX_TOKENS)
            maxTokens = MAX_TOKENS;

        tokens[maxTokens - 1].visible = true;
    }


}
