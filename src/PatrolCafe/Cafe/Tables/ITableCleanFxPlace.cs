/*
 * Requires implementers to expose one read-only Transform through Root.
 */
using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public interface ITableCleanFxPlace
    {
        Transform Root { get; }
    }
}
