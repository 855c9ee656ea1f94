/*
 * Pairs a class name with a set name; holds data only.
 */
namespace DBCodeBuilder.Core.Classes
{
    public class UserMapping
    {
        public string ClassName { get; set; }
        public string SetName { get; set; }
    }
}
