/*
 * Empty class with only a parameterless constructor and no other members.
 */
namespace lantatia
{
    public class Action番号 
    {
        public Action番号()
        {

        }
    }
}
