/*
 * Names the material and quantity properties by long id and holds an optional default quantity
 * stored as a double.
 */
namespace ErpCnn2g.Interfaces
{
    public interface IEcRawMaterials
    {
        bool RowMaterialEnabled { get; set; }
        long MaterialProperty { get; set; }
        long QuantityProperty { get; set; }
        bool DefaultQuantityValueEnabled { get; set; }
        double DefaultQuantityValue { get; set; }
    }
}
