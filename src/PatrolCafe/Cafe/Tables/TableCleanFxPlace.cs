/*
 * Scene component that exposes the transform under which table cleaning effects are parented.
 */
using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class TableCleanFxPlace : MonoBehaviour, ITableCleanFxPlace
    {
        [SerializeField] private Transform _root;
        
        public Transform Root => _root;
    }
}
