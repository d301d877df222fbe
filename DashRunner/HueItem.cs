/*
 * Holds an itemType, id and name as strings. The empty constructor sets all three to empty text,
 * and the other stores its arguments unchanged.
 */
namespace DashRunner {
    public class HueItem {
        public HueItem() {
            itemType = "";
            id = "";
            name = "";
        }
        public HueItem(string ItemType, string Id, string Name) {
            itemType = ItemType;
            id = Id;
            name = Name;
        }
        public string itemType { get; set; }
        public string id { get; set; }
        public string name { get; set; }
    }
}
