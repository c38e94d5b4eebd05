/*
 * Class holding no state, with only an empty constructor.
 */
namespace ComponentEngine
{
    public class BuffManager
    {
       

        public BuffManager()
        {
           
        }
    }

   
}
