// counts the loot chests as they are made, so that each client counts them in the same order
public class LootRandomizer
{
    public static int chestIndex = 0;
}
