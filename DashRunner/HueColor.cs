/*
 * Holds a named color as five strings: name, rgb and three gamut values. The empty constructor
 * sets every field to empty text so none start null, and the other stores its arguments unchanged.
 */
namespace DashRunner {
    public class HueColor {
        public HueColor() {
            name = "";
            rgb = "";
            gamutA = "";
            gamutB = "";
            gamutC = "";
        }
        public HueColor(string Name, string Rgb, string GamutA, string GamutB, string GamutC) {
            name = Name;
            rgb = Rgb;
            gamutA = GamutA;
            gamutB = GamutB;
            gamutC = GamutC;
        }
        public string name { get; set; }
        public string rgb { get; set; }
        public string gamutA { get; set; }
        public string gamutB { get; set; }
        public string gamutC { get; set; }
    }
}
