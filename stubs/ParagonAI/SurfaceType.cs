// Stand-in for the ParagonAI asset: surface materials. Not the asset's code.
namespace ParagonAI
{
    public enum SurfaceType
    {
        Concrete,
        Metal,
        Wood,
        Flesh
    }
}
