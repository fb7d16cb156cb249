/*
 * Implements IShrineMenu with an Init that does nothing.
 */
using UnityEngine;

public class ShrineMenuFlash : IShrineMenu
{
    public void Init()
    {
    }
}
