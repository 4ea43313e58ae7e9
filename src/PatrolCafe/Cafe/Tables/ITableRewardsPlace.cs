/*
 * Implementers expose a single read-only Transform, Root, nothing more.
 */
using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public interface ITableRewardsPlace
    {
        Transform Root { get; }
    }
}
