using System;

[Serializable]
public class levelsData
{
    public int target;
    public int hits;
    public int reward;
    public int time;
}
