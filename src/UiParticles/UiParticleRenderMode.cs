/*
 * Particle render choices: billboard, stretched billboard or mesh.
 */
namespace UiParticles {
  public enum UiParticleRenderMode {
    Billboard,
    StreachedBillboard,
    Mesh
  }
}
