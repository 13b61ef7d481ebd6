/// <summary>
/// A row of the item master, held by UserItemData.
/// </summary>
public class ItemMaster
{
}
