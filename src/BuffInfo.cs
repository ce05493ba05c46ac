/*
 * Holds one named buff's timing, with the expiry kept as both an int and an ObscuredInt; Set
 * copies obscured to plain, Get the reverse.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class BuffInfo
{
    public string buffName;
    public int expireTime;
    public ObscuredInt realExpireTime;
    public int startTime;
    public int totalBuffTime;

    public BuffInfo()
    {
    }

    public void Set()
    {
        expireTime = realExpireTime;
    }

    public void Get()
    {
        realExpireTime = expireTime;
    }
}
