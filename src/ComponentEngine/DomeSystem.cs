/*
 * Base system type; Update is a virtual no-op for subclasses to override.
 */
namespace ComponentEngine
{
    public class DomeSystem
    {
        public virtual void Update()
        {
        }
    }
}
