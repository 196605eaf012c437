/*
 * Both the constructor and Update have empty bodies.
 */
namespace Graphics.Layers.Manager
{
    public class LayerManager
    {
        public LayerManager()
        {
        }

        public void Update()
        {
        }
    }
}
