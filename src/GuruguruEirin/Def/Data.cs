/*
 * Plain record of a YukkuriType with x and y coordinates.
 */
namespace GuruguruEirin.Def
{
    public class Data
    {
        public YukkuriType type;
        public double x;
        public double y;
    }
}
