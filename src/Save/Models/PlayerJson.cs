/*
 * A plain data class whose only member is the Level field.
 */
namespace Save.Models
{
    public class PlayerJson
    {
        public int Level;
    }
}
