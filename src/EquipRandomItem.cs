using UnityEngine;

/// <summary>
/// Example script showing how you can use the inventory system to equip a randomly generated item onto a character.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Only the first database is used. An empty item list ends the click with nothing
		// equipped.
		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		var qualityLevels = 12;
		int index = UnityEngine.Random.Range(0, items.Count);
		var template = items[index];
		// The list index is passed as the item id.
		var item = new InvGameItem(index, template);

		// Random quality and item level
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
		item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);

		// Equip the item
		equipment.Equip(item);
	}
}
