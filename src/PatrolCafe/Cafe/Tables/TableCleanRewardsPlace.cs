/*
 * Scene component that exposes the transform under which table cleaning reward labels are spawned.
 */
using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class TableCleanRewardsPlace : MonoBehaviour, ITableRewardsPlace
    {
        [SerializeField] private Transform _root;
        
        public Transform Root => _root;
    }
}
