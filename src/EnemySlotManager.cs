/*
 * Tracks a fixed set of slot objects that enemies can take, each flagged as occupied or blocked.
 * Init builds the table from the given objects. GetFreeEnemySlot and GetEnemySlotByGO look for a
 * slot with neither flag set, and CleanEnemySlotByGO clears both flags so the slot can be taken
 * again. GetEnemySlotByGO is the only shown method that marks a slot occupied.
 */
using UnityEngine;

public class EnemySlotManager : MonoBehaviour
{
    private const float CHECK_ENEMY_COOLDOWN = 1f;

    /// <summary>
    /// A struct, so GetEnemySlotByIndex and the out parameter of GetEnemySlotByGO hand out copies,
    /// and changing those copies does not touch listEnemySlot.
    /// </summary>
    public struct EnemySlot
    {
        public GameObject enemySlotGO;
        public bool occupied;
        public bool blocked;
    }

    public EnemySlot[] listEnemySlot;

    private Enemy tempEnemy;
	
	/// <summary>
	/// Replaces any earlier table, and every slot starts free.
	/// </summary>
	public void Init (GameObject[] _listEnemySlotGO)
    {
        listEnemySlot = new EnemySlot[_listEnemySlotGO.Length];

        for (int i = 0; i < _listEnemySlotGO.Length; i++)
        {
            listEnemySlot[i].enemySlotGO = _listEnemySlotGO[i];
            listEnemySlot[i].occupied = false;
            listEnemySlot[i].blocked = false;
        }
    }

    /// <summary>
    /// Linear scan for the lowest index that is neither blocked nor occupied. It returns -1 when
    /// every slot is taken or the table is empty. It only reports the index and does not mark the
    /// slot occupied.
    /// </summary>
    public int GetFreeEnemySlot()
    {
        bool found = false;
        int i = 0;
        while(!found && i < listEnemySlot.Length)
        {
            if (!listEnemySlot[i].blocked && !listEnemySlot[i].occupied)
            {
                found = true;
            }
            else
            {
                i++;
            }
        }

        if(found)
        {
            return i;
        }

        return -1;
    }

    public EnemySlot GetEnemySlotByIndex(int _index)
    {
        return listEnemySlot[_index];
    }

    public bool GetEnemySlotByGO(GameObject _enemySlotGO, out EnemySlot enemySlot)
    {
        enemySlot = new EnemySlot();
        for (int i = 0; i < listEnemySlot.Length; i++)
        {
            if (listEnemySlot[i].enemySlotGO == _enemySlotGO)
            {
				if (!listEnemySlot[i].blocked && !listEnemySlot[i].occupied)
				{
					// The copy is taken before occupied is set, so the returned slot still reads
					// occupied as false.
					enemySlot = listEnemySlot[i];
					listEnemySlot[i].occupied = true;
					return true;
				}
            }
        }

        // False when the object is not in the table or its slot is already occupied or blocked;
        // enemySlot is then a default struct.
        return false;
    }
	
	/// <summary>
	/// Clears every entry that refers to the object, and does nothing if none does.
	/// </summary>
	public void CleanEnemySlotByGO(GameObject _enemySlotGO)
	{
		for (int i = 0; i < listEnemySlot.Length; i++)
        {
            if (listEnemySlot[i].enemySlotGO == _enemySlotGO)
            {
                listEnemySlot[i].blocked = false;
                listEnemySlot[i].occupied = false;
            }
        }
	}
}
