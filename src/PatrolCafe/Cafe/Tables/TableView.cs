/*
 * TableView is the in-scene view of one cafe table. It holds the table's placement points and
 * speech bubble, and it builds and removes the dish objects for each TableContent it is handed.
 * Init must run first: it instantiates the bubble presenter, and every bubble method and
 * DoLateUpdate use it. SetTableContents keeps the Contents dictionary matched to the latest array
 * by creating, reparenting and destroying objects. A Click raises a flag that IsBubbleClicked
 * reports until the next DoLateUpdate clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Input;
using UnityEngine;
using DRARITEC.Audio;
using PatrolCafe.Cafe.Guests;

namespace PatrolCafe.Cafe.Tables
{
    public class TableView : MonoBehaviour, ITableView
    {
        private const Sound SpawnDishSound = Sound.SpawnDish;
        private const Sound FillerSound = Sound.Tap;
        
        
        [Header("Настройки стола в кафе")]
        [SerializeField] private RoomTypes      _roomType;
        [SerializeField] private Transform      _guestTargetPoint;
        [SerializeField] private Transform      _girlsTablePoint;
        [SerializeField] private Transform[] _wayPoints;
        [SerializeField] private BaseBubblePresenter _prefabBubblePresenter;
        [SerializeField] private Transform _rootBubble;
        [SerializeField] private Transform _cleanFxPlace;

        private List<TableContent>                _tableContents;
        private BaseBubblePresenter               _bubblePresenter;
        /// <summary>
        /// One-frame click flag. Click sets it and DoLateUpdate resets it.
        /// </summary>
        private bool                              _isTableClicked;
        /// <summary>
        /// Maps each content entry to the objects spawned for it. The first object in each list is
        /// the one SetContentParent moves.
        /// </summary>
        private Dictionary<TableContent, List<GameObject>> _contents;


        public RoomTypes RoomType => _roomType;
        public bool IsBubbleClicked => _bubblePresenter.IsBubbleClicked || _isTableClicked;
        public float CleanProgress { get; private set; }

        public WayPoint GirlsTablePoint => new WayPoint(_girlsTablePoint.position, _girlsTablePoint.rotation);
        public WayPoint GuestTargetPoint => new WayPoint(_guestTargetPoint.position, _guestTargetPoint.rotation);
        public string Name => name;
        public Vector3 CleanFxPos => _cleanFxPlace.position;
        public Vector3 CameraPosition { get; set; }

        public Vector3 BubblePosition => _rootBubble.position;

        /// <summary>
        /// Builds a new array of snapshots on every read, so later moves of the transforms do not
        /// change an array already returned. Returns null when the field is unset.
        /// </summary>
        public WayPoint[] WayPoints => _wayPoints == null ? null : _wayPoints.Select(wp => new WayPoint(wp.position, wp.rotation)).ToArray();
        /// <summary>
        /// Created lazily on first access, so Contents is never null.
        /// </summary>
        public Dictionary<TableContent, List<GameObject>> Contents => _contents ?? (_contents = new Dictionary<TableContent, List<GameObject>>());

        public void DoUpdate()
        {        
        }

        public void DoLateUpdate()
        {
            _bubblePresenter.DoLateUpdate();
            _bubblePresenter.CameraPosition = CameraPosition;
            // Clearing the flag here ties a table click to the frame in which Click was called.
            _isTableClicked = false;
        }

        public void Init()
        {
            InitTableBubble();
        }

        public void ShowBubble(Sprite sprite)
        {
            _bubblePresenter.ShowBubble(sprite);
        }
        
        public void ShowProgress(bool show)
        {
            _bubblePresenter.ShowProgress(show);
        }

        public void SetBubbleProgress(float progress)
        {
            CleanProgress = progress;
            _bubblePresenter.SetProgress(progress);
            // Stops and then replays the tap sound, so each progress update restarts it.
            FillerSound.Stop();
            FillerSound.Play();
        }

        public void HideBubble()
        {
            _bubblePresenter.HideBubble();
        }

        public void SetTableContents(TableContent[] tableContents)
        {
            // A null array means the table is empty. Every spawned object is destroyed and the map
            // is cleared. Enumerating Keys is fine here because DestroyContent finds each key
            // already present and adds none.
            if (tableContents == null)
            {
                if(!Contents.Any()) return;
                foreach (var key in Contents.Keys)
                {
                    DestroyContent(key);
                }
                Contents.Clear();
                return;
            }

            foreach (var tableContent in tableContents)
            {
                // State changes run first, so objects created for this content exist before
                // SetContentParent looks for them.
                HandleContentStateChange(tableContent);
                SetContentParent(tableContent);
            }

            // ToArray takes a snapshot of the keys, because removing entries from the dictionary
            // while enumerating its keys would throw.
            var notEmptyContentsToRemove =
                Contents.Keys.Where(k => !tableContents.Contains(k)).ToArray();

            foreach (var tableContent in notEmptyContentsToRemove)
            {
                DestroyContent(tableContent);
                Contents.Remove(tableContent);
            }
        }

        public void Click()
        {
            _isTableClicked = true;
        }

        /// <summary>
        /// Moves the first spawned object. If the content has no interactive parent but has
        /// interactive data, the object goes under this table at the data's pose. Otherwise it goes
        /// under the interactive parent and keeps its world pose.
        /// </summary>
        private void SetContentParent(TableContent tableContent)
        {
            var objects = GetObjectsOfTableContent(tableContent);
            if(!objects.Any()) return;
            
            var main = objects.FirstOrDefault();
            if(main == null) return;

            if (tableContent.InteractiveObjectParent == null && tableContent.InteractiveObjectData != null)
            {
                main.transform.SetParent(transform);
                main.transform.position = tableContent.InteractiveObjectData.Position;
                main.transform.rotation = tableContent.InteractiveObjectData.Rotation;
            }
            else
            {
                main.transform.SetParent(tableContent.InteractiveObjectParent, true);
            }
        }

        private void HandleContentStateChange(TableContent tableContent)
        {
            // Only a changed state acts, so the same content passed on every call is not created
            // or destroyed again.
            if(!tableContent.State.IsChanged) return;
            
            switch (tableContent.State.Value)
            {
                case TableContentStates.None:
                    break;
                case TableContentStates.Created:
                    CreateContent(tableContent);
                    break;
                case TableContentStates.Destroyed:
                    DestroyContent(tableContent);
                    break;
                default:
                    // Any state value not handled above is rejected.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void InitTableBubble()
        {
            _bubblePresenter = Instantiate(_prefabBubblePresenter, _rootBubble);
        }
        
        /// <summary>
        /// The interactive object is added first so it becomes the list's first entry. The other
        /// objects go under content.Parent, or under the table when that is null.
        /// </summary>
        private void CreateContent(TableContent tableContent)
        {
            var objects = GetObjectsOfTableContent(tableContent);
            var main = tableContent.InteractiveObjectData;
            if (main != null && main.Prefab != null)
            {
                var parent = tableContent.InteractiveObjectParent ?? transform;
                objects.Add(CreateObject(main, parent));
            }
            
            // With no ObjectDatas the method returns early and the spawn sound is not played.
            if(tableContent.ObjectDatas == null) return;
            foreach (var tableObjectData in tableContent.ObjectDatas)
            {
                if(tableObjectData.Prefab == null) continue;
                var parent = tableContent.Parent ?? transform;
                objects.Add(CreateObject(tableObjectData, parent));
            }
            SpawnDishSound.Play();
        }

        private GameObject CreateObject(TableObjectData tableObjectData, Transform parent)
        {
            var go = Instantiate(tableObjectData.Prefab, tableObjectData.Position, tableObjectData.Rotation);
            // worldPositionStays keeps the pose given to Instantiate after reparenting.
            go.transform.SetParent(parent, true);
            return go;
        }

        private void DestroyContent(TableContent tableContent)
        {
            var objects = GetObjectsOfTableContent(tableContent);
            foreach (var o in objects)
            {
                Destroy(o);
            }
            
            // The key stays in Contents with an empty list. Only the removal path in
            // SetTableContents deletes keys.
            objects.Clear();
        }

        /// <summary>
        /// Adds an empty list for an unseen content, so callers always get a list that lives in
        /// Contents.
        /// </summary>
        private List<GameObject> GetObjectsOfTableContent(TableContent tableContent)
        {
            if (!Contents.ContainsKey(tableContent))
            {
                Contents.Add(tableContent, new List<GameObject>());
            }
            
            return Contents[tableContent];
        }
    }
}
