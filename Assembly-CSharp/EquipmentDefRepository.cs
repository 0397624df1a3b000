/*
 * In-memory registry of equipment definitions, kept in two dictionaries. Every definition is keyed
 * by its Id, and club sets are also keyed by their inventory display name. Init must create the
 * single instance before Add or any lookup, and lookups return null for unknown keys.
 */
using System.Collections.Generic;
using System.Linq;

public class EquipmentDefRepository {
	Dictionary<string, EquipmentDef> equipmentDefs = new Dictionary<string, EquipmentDef>();
    Dictionary<string, ClubSetDef> clubSetDefs = new Dictionary<string, ClubSetDef>();

    public static EquipmentDefRepository instance {get; private set;}

	public static void Init() {
		instance = new EquipmentDefRepository();
	}
	
	public void Add(EquipmentDef equipmentDef) {
		// A duplicate Id replaces the earlier entry. Club sets are also indexed by display name,
		// so when two sets share a name only the later one stays in clubSetDefs.
		equipmentDefs[equipmentDef.Id] = equipmentDef;

        var clubSetDef = equipmentDef as ClubSetDef;
        if (clubSetDef != null) {
            clubSetDefs[clubSetDef.inventoryDisplay.name] = clubSetDef;
        }
    }
	
	public void Add(EquipmentDef[] equipmentDefs) {
		foreach(var def in equipmentDefs) {
			Add(def);
		}
	}
	
	public EquipmentDef Find(string id) {
		EquipmentDef equipmentDef = null;
		// TryGetValue leaves null when the key is missing; a null id throws ArgumentNullException.
		equipmentDefs.TryGetValue(id, out equipmentDef);
		return equipmentDef;
	}

    public ClubSetDef FindClubSet(string id) {
        ClubSetDef clubSetDef = null;
        clubSetDefs.TryGetValue(id, out clubSetDef);
        return clubSetDef;
    }

    public T Find<T>(string id) where T : EquipmentDef {
        T equipmentDef = null;
        // For ClubSetDef the argument is treated as a display name and looked up in clubSetDefs,
        // not as an Id. For any other T it is looked up by Id and cast, which gives null when the
        // stored entry is of another type.
        if (typeof(T) == typeof(ClubSetDef)) {
            equipmentDef = FindClubSet(id) as T;
        } else {
            equipmentDef = Find(id) as T;
        }
        return equipmentDef;
    }
	
    /// <summary>
    /// Where the name comes from depends on the type. The checks run in order and the first
    /// matching type wins. An unknown id, or a type not listed here, returns an empty string.
    /// </summary>
    public string GetEquipmentItemName (string id) {
    	EquipmentDef equipmentDef = Find(id);
    	if(equipmentDef is AvatarDef) {
    		return (equipmentDef as AvatarDef).name;
    	} else if(equipmentDef is BagDef) {
    		return (equipmentDef as BagDef).iconDisplay.name;
    	} else if(equipmentDef is BagOptionSetDef) {
    		return (equipmentDef as BagOptionSetDef).name;
    	} else if(equipmentDef is ClubDef) {
    		return (equipmentDef as ClubDef).inventoryDisplay.name;
    	} else if(equipmentDef is ClubSetDef) {
    		return (equipmentDef as ClubSetDef).inventoryDisplay.name;
    	} else if(equipmentDef is PowerUpDef) {
    		return (equipmentDef as PowerUpDef).name;
    	} else if (equipmentDef is BallSetDef) {
            return (equipmentDef as BallSetDef).inventoryDisplay.Name;
        }
    	return string.Empty;
    }
    
    public T[] FindAll<T>() where T : EquipmentDef {
		// OfType also skips null values, and ToArray returns a snapshot.
		return equipmentDefs.Values.OfType<T>().ToArray();
    }

	public void Remove(string id) {
		equipmentDefs.Remove(id);
	}
	
	public void RemoveAll<T>() where T : EquipmentDef {
		// The loop runs over the snapshot returned by FindAll, so removing entries from the
		// dictionary does not break the enumeration.
		foreach(T equipmentDef in FindAll<T>()) {
			Remove(equipmentDef.Id);
		}
	}
}
