/*
 * A BaseWeapon subtype with no behaviour of its own beyond the base.
 */
using UnityEngine;

public class LittleSpinnerEnemy : BaseWeapon {
}
