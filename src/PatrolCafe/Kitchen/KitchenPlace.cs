/*
 * KitchenPlaceProvider is filled in the inspector with a Transform and a place type; its
 * KitchenPlace property snapshots the transform's current world position into an immutable
 * KitchenPlace value.
 */
namespace PatrolCafe.Kitchen {
  using System;
  
  using UnityEngine;

  public struct KitchenPlace {
    private readonly KitchenPlaceTypes _type;
    private readonly Vector3 _position;

    public KitchenPlace( KitchenPlaceTypes type, Vector3 position ) {
      this._type = type;
      this._position = position;
    }

    public KitchenPlaceTypes Type => this._type;
    public Vector3 Position => this._position;
  }

  [Serializable]
  public class KitchenPlaceProvider {
    [SerializeField]
    private Transform _transform;
    [SerializeField]
    private KitchenPlaceTypes _type;

    public KitchenPlace KitchenPlace => new KitchenPlace( this._type, this._transform.position );
  }
}
