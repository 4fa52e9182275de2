/*
 * Renders one goods entry of a hot deal package: an icon plus a name label. SetHotdealPackageItem
 * is the entry point. It hides every cached icon, calls CreateIcon so the needed prefab instance
 * exists, and then switches on the element type to configure that icon through SendMessage and
 * build the label text. Icons are created lazily, once per slot, as children of this object and
 * reused on later calls. Several types share a slot: costumes use the character icon, random boxes
 * the resources icon, and every listed currency the gold slot.
 */
using UnityEngine;

public class HotdealPackageItem : MonoBehaviour
{
    public UILabel _labelNameInfo;

    public Vector3 _pos;
    public Vector3 _scale;

    /// <summary>
    /// Icon cache indexed by the int value of ElementType. Every index used here must be below 21
    /// to match this array, the hide loop and the name table. A slot stays null until CreateIcon
    /// fills it.
    /// </summary>
    GameObject[] _objectIcon = new GameObject[21];

    /// <summary>
    /// Prefab names under Prefabs/Icon, looked up by the same ElementType index as the cache. Only
    /// the entries CreateIcon reads (character, equipment, resources, soul item and gold) need a
    /// name.
    /// </summary>
    string[] _stringIconName = new string[]
    {
        "",
        "CharIcon",
        "EquipIcon",
        "",
        "",
        "",
        "ItemIcon",
        "CurrencyIcon",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
        "SoulItemIcon",
        ""
    };

    /// <summary>
    /// Reused across calls; its length is reset each time so earlier text does not carry over.
    /// </summary>
    System.Text.StringBuilder _sb = new System.Text.StringBuilder();

    void SetHotdealPackageItem(RandomGoodsBasic _basic)
    {
        // Hides all cached icons first, so only the one configured below is visible, even when the
        // previous entry used a different slot.
        for (int i = 0; i < 21; i++)
        {
            if (_objectIcon[i] == null)
                continue;

            _objectIcon[i].SetActive(false);
        }

        _sb.Length = 0;

        // Must run before the switch, because the cases below send messages to the slot it
        // guarantees exists.
        CreateIcon(_basic);
        switch ((ElementType)_basic._type)
        {
            // When a lookup returns null, the slot stays hidden and the label ends up empty. This
            // applies to every case below.
            case ElementType.ET_CHAR:
                CharBasic char_basic = CharInfoData.GetCharBasicByCode(_basic._code);
                if (char_basic != null)
                {
                    _objectIcon[(int)ElementType.ET_CHAR].SetActive(true);
                    _objectIcon[(int)ElementType.ET_CHAR].SendMessage("SetCharPath", char_basic.GetCharDesignBasic().
                        _uiIconImageName);
                    _objectIcon[(int)ElementType.ET_CHAR].SendMessage("DisableTouchEffect");
                    _objectIcon[(int)ElementType.ET_CHAR].SendMessage("OnColliderEnabled", false);

                    _sb.Append(char_basic._name);
                }
                break;
            case ElementType.ET_EQUIP:
                EquipmentBasic equipment_basic = EquipmentInfoData.GetEquipmentByCode(_basic._code);
                if (equipment_basic != null)
                {
                    _objectIcon[(int)ElementType.ET_EQUIP].SetActive(true);
                    _objectIcon[(int)ElementType.ET_EQUIP].SendMessage("SetEquipmentBasic", equipment_basic);
                    _objectIcon[(int)ElementType.ET_EQUIP].SendMessage("DisableTouchEffect");
                    _objectIcon[(int)ElementType.ET_EQUIP].SendMessage("OnColliderEnabled", false);

                    _sb.Append(equipment_basic._mainBasic._name);
                }
                break;
            case ElementType.ET_RESOURCES:
                ResourcesBasic resourcesbasic = ResourcesData.GetResourcesBasicByCode(_basic._code);
                if (resourcesbasic != null)
                {
                    _objectIcon[(int)ElementType.ET_RESOURCES].SetActive(true);
                    _objectIcon[(int)ElementType.ET_RESOURCES].SendMessage("SetResourcesInvenBasic", 
                        resourcesbasic);
                    _objectIcon[(int)ElementType.ET_RESOURCES].SendMessage("DisableTouchEffect");
                    _objectIcon[(int)ElementType.ET_RESOURCES].SendMessage("OnColliderEnabled", false);

                    // Resources show their name, a line break, then the count with group
                    // separators, for example "x1,500".
                    _sb.Append(resourcesbasic._nameNoneBB).Append("\n");
                    _sb.Append("x").Append(string.Format("{0:n0}", _basic._count));
                }
                break;
            // Random boxes reuse the resources slot, which CreateIcon also creates for this type,
            // but they configure it with SetRandomBoxBasic and show no count.
            case ElementType.ET_RANDOM_BOX:
                RandomBoxBasic randombox_basic = RandomBoxData.GetRandomBoxBasic(_basic._code);
                if (randombox_basic != null)
                {
                    _objectIcon[(int)ElementType.ET_RESOURCES].SetActive(true);
                    _objectIcon[(int)ElementType.ET_RESOURCES].SendMessage("SetRandomBoxBasic",
                        randombox_basic);
                    _objectIcon[(int)ElementType.ET_RESOURCES].SendMessage("DisableTouchEffect");
                    _objectIcon[(int)ElementType.ET_RESOURCES].SendMessage("OnColliderEnabled", false);

                    _sb.Append(randombox_basic._customNameNoneBB);
                }
                break;
            // Costumes reuse the character icon and hide its star, type icon and level instead of
            // its touch effect.
            case ElementType.ET_COSTUME:
                CostumeBasic costume_basic = CostumeData.GetCostumeBasicByCostumeCode(_basic._code);
                if (costume_basic != null)
                {
                    _objectIcon[(int)ElementType.ET_CHAR].SetActive(true);
                    _objectIcon[(int)ElementType.ET_CHAR].SendMessage("SetCharPath",
                        costume_basic.GetCharDesignBasic()._uiIconImageName);
                    _objectIcon[(int)ElementType.ET_CHAR].SendMessage("DisableStar");
                    _objectIcon[(int)ElementType.ET_CHAR].SendMessage("DisableCharTypeIcon");
                    _objectIcon[(int)ElementType.ET_CHAR].SendMessage("DisableLevel");
                    _objectIcon[(int)ElementType.ET_CHAR].SendMessage("OnColliderEnabled", false);
         
                    _sb.Append(costume_basic.GetCostumeName());
                }
                break;
			case ElementType.ET_SOUL_ITEM:
				// The soul item key packs the code and count together: code 12 with count 3 gives
				// 1203. This relies on the count staying below 100.
				SoulItemExtendsData soulItem_basic = new SoulItemExtendsData(_basic._code * 100 + _basic._count);
				if (soulItem_basic.GetBasic() != null)
				{
					_objectIcon[(int)ElementType.ET_SOUL_ITEM].SetActive(true);
					_objectIcon[(int)ElementType.ET_SOUL_ITEM].SendMessage("SetSoulItemExtendsData",
						soulItem_basic);
					_objectIcon[(int)ElementType.ET_SOUL_ITEM].SendMessage("OnColliderEnabled", false);

					_sb.Append(soulItem_basic.GetBasic()._fullName);
				}
				break;

			// Every currency-like type shares the gold slot's currency icon, which receives the
			// type and count together. The label shows the currency name and the count, for
			// example "x10,000".
			case ElementType.ET_GOLD:
			case ElementType.ET_DUELSWORD:
			case ElementType.ET_JEWELRY:
			case ElementType.ET_ESCORTSTONE:
			case ElementType.ET_ENERGY:
			case ElementType.ET_MOVEMENT:
			case ElementType.ET_MEDAL:			
			case ElementType.ET_HONORPOINT:
            case ElementType.ET_ARENASWORD:
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
                _objectIcon[(int)ElementType.ET_GOLD].SetActive(true);
                _objectIcon[(int)ElementType.ET_GOLD].SendMessage("SetCurrencyIcon", new
                    CurrencyIconData(_basic._type, _basic._count));                            
                _objectIcon[(int)ElementType.ET_GOLD].SendMessage("DisableTouchEffect");
                _objectIcon[(int)ElementType.ET_GOLD].SendMessage("OnColliderEnabled", false);

                _sb.Append(LocalTextData.GetCurrencyNameNoneBB(_basic._type)).Append("\n");
                _sb.Append("x").Append(string.Format("{0:n0}", _basic._count));
                break;
        }

        // Types not listed in the switch leave the label empty and every icon hidden.
        _labelNameInfo.text = _sb.ToString();
    }

    /// <summary>
    /// Instantiates the prefab for the slot the type maps to, only if that slot is still null, and
    /// leaves it inactive so SetHotdealPackageItem decides visibility. The type-to-slot mapping
    /// here must match the slots the switch above writes to.
    /// </summary>
    void CreateIcon(RandomGoodsBasic _basic)
    {
        switch ((ElementType)_basic._type)
        {
            case ElementType.ET_CHAR:
                if (_objectIcon[(int)ElementType.ET_CHAR] == null)
                {
                    _objectIcon[(int)ElementType.ET_CHAR] =
                        (GameObject)Instantiate(
                        Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_CHAR],
                        typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

                    _objectIcon[(int)ElementType.ET_CHAR].SetActive(false);
                    Transform trans = _objectIcon[(int)ElementType.ET_CHAR].transform;
                    // The parent is set first so the local position and scale that follow are
                    // relative to this item, placing every icon at the shared _pos and _scale.
                    trans.parent = this.transform;
                    trans.localPosition = _pos;
                    trans.localScale = _scale;
                }
                break;
            case ElementType.ET_EQUIP:
                if (_objectIcon[(int)ElementType.ET_EQUIP] == null)
                {
                    _objectIcon[(int)ElementType.ET_EQUIP] =
                        (GameObject)Instantiate(
                        Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_EQUIP],
                        typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

                    _objectIcon[(int)ElementType.ET_EQUIP].SetActive(false);
                    Transform trans = _objectIcon[(int)ElementType.ET_EQUIP].transform;
                    trans.parent = this.transform;
                    trans.localPosition = _pos;
                    trans.localScale = _scale;
                }
                break;
            // Resources and random boxes share one prefab instance.
            case ElementType.ET_RESOURCES:
            case ElementType.ET_RANDOM_BOX:
                if (_objectIcon[(int)ElementType.ET_RESOURCES] == null)
                {
                    _objectIcon[(int)ElementType.ET_RESOURCES] =
                        (GameObject)Instantiate(
                        Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_RESOURCES],
                        typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

                    _objectIcon[(int)ElementType.ET_RESOURCES].SetActive(false);
                    Transform trans = _objectIcon[(int)ElementType.ET_RESOURCES].transform;
                    trans.parent = this.transform;
                    trans.localPosition = _pos;
                    trans.localScale = _scale;
                }
                break;
            // Costumes create the character prefab in the character slot.
            case ElementType.ET_COSTUME:
                if (_objectIcon[(int)ElementType.ET_CHAR] == null)
                {
                    _objectIcon[(int)ElementType.ET_CHAR] =
                        (GameObject)Instantiate(
                        Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_CHAR],
                        typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

                    _objectIcon[(int)ElementType.ET_CHAR].SetActive(false);
                    Transform trans = _objectIcon[(int)ElementType.ET_CHAR].transform;
                    trans.parent = this.transform;
                    trans.localPosition = _pos;
                    trans.localScale = _scale;
                }
                break;
			case ElementType.ET_SOUL_ITEM:
				if (_objectIcon[(int)ElementType.ET_SOUL_ITEM] == null)
				{
					_objectIcon[(int)ElementType.ET_SOUL_ITEM] =
						(GameObject)Instantiate(
						Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_SOUL_ITEM],
						typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

					_objectIcon[(int)ElementType.ET_SOUL_ITEM].SetActive(false);
					Transform trans = _objectIcon[(int)ElementType.ET_SOUL_ITEM].transform;
					trans.parent = this.transform;
					trans.localPosition = _pos;
					trans.localScale = _scale;
				}
				break;

			// All currency types share one instance of the currency icon prefab.
			case ElementType.ET_GOLD:
			case ElementType.ET_DUELSWORD:
			case ElementType.ET_JEWELRY:
			case ElementType.ET_ESCORTSTONE:
			case ElementType.ET_ENERGY:
			case ElementType.ET_MOVEMENT:
			case ElementType.ET_MEDAL:			
			case ElementType.ET_HONORPOINT:
            case ElementType.ET_ARENASWORD:
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
				if (_objectIcon[(int)ElementType.ET_GOLD] == null)
				{
					_objectIcon[(int)ElementType.ET_GOLD] =
					(GameObject)Instantiate(
					Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_GOLD],
					typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

					_objectIcon[(int)ElementType.ET_GOLD].SetActive(false);
					Transform trans = _objectIcon[(int)ElementType.ET_GOLD].transform;
					trans.parent = this.transform;
					trans.localPosition = _pos;
					trans.localScale = _scale;
				}
                break;
        }
    }
}
