/*
 * Creates a rate entry with only its index and name set; all numeric values stay zero.
 */
namespace SkyLink
{
    class VHTTableAdapter
    {
        public static VHT11AX createVhtac(int index, string modName)
        {
            VHT11AX item = new VHT11AX();
            item.ModIndex = index; 
            item.ModName = modName; 
            return item;  
        }

    }
}
