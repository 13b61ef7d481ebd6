/// <summary>
/// Holds an item master entry together with the owned count and a new flag.
/// </summary>
public class UserItemData
{
    public ItemMaster master;
    public int haveNum;
    public bool isNew;
}
