/*
 * Pairs one master colour name with one child colour name.
 */
namespace framework_business.objects
{
    public class oColour
    {
        public string MasterColour { get; set; }
        public string ChildColour { get; set; }
    }
}
