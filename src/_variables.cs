/*
 * Serializable holder for a single integer countdown amount.
 */
using UnityEngine;

[System.Serializable]
public class _variables
{
    public int CountDownAmount;

}
