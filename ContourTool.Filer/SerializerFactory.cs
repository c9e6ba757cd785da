/*
 * Picks DxfSerializer for a ".dxf" extension in any letter case and ConSerializer for any other
 * non-null extension, including an empty one.
 */
namespace ContourTool.Filer
{
    public class SerializerFactory
    {
        public virtual ISerializer GetSerializer(string extension)
        {
            if (extension.ToLower() == ".dxf")
                return new DxfSerializer();
            else
                return new ConSerializer();
        }
    }
}
