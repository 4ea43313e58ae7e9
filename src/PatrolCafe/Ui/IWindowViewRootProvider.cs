/*
 * Returns the Unity Transform that serves as the root for each WindowRoots value.
 */
using UnityEngine;

namespace PatrolCafe.Ui {
  public interface IWindowViewRootProvider {
    Transform GetRoot(WindowRoots type);
  }
}
