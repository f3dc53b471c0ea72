/// <summary>
/// Numbers twenty-four slots from 0 to 23 in eight groups of three: skin, face, hair, top, bottom,
/// shoes, hat and addons.
/// </summary>
public enum SwapIndex : int {
    Skin_L = 0,
    Skin_S = 1,
    Skin_O = 2,
    Face_Teeth = 3,
    Face_Tongue = 4,
    Face_InsideMouth = 5,
    Hair_L = 6,
    Hair_S = 7,
    Hair_O = 8,
    Top_L = 9,
    Top_S = 10,
    Top_O = 11,
    Bottom_L = 12,
    Bottom_S = 13,
    Bottom_O = 14,
    Shoes_L = 15,
    Shoes_S = 16,
    Shoes_O = 17,
    Hat_L = 18,
    Hat_S = 19,
    Hat_O = 20,
    Addons_L = 21,
    Addons_S = 22,
    Addons_O = 23,
}
