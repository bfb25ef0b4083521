/*
 * Holds an item's id, name, category and price, all as strings.
 */
namespace framework_business.objects
{
    public class oItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public string Price { get; set; }
    }
}
