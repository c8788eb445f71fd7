/*
 * Talent, holding only an empty nested Type enum.
 */
namespace Data
{
    public class Talent
    {
        public enum Type
        {
        }
    }
}
