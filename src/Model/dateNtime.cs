/*
 * Declares an empty class that has only a parameterless constructor.
 */
namespace POS.Model
{
    public class dateNtime
    {
        public dateNtime()
        {
                    
        }
    }
}
