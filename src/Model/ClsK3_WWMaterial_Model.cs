/*
 * Plain field holder that joins three groups of fields: the material itself, its HDY material, and
 * its unit. Each group carries an id and its text fields, and there is no behaviour.
 */
namespace Model
{
    /// <summary>
    /// Material with its matching material and unit (h_v_K3_WWMaterialList, h_v_K3_WWMaterial).
    /// </summary>
    public class ClsK3_WWMaterial_Model
    {
        public long HItemID;
        public string HNumber;
        public string HName;
        public string HModel;
        public long HMaterID;
        public string HMaterNumber;
        public long HDYMaterID;
        public string HDYMaterNumber;
        public string HDYMaterName;
        public string HDYMaterModel;
        public long HUnitID;
        public string HUnitNumber;
        public string HUnitName;
    }
}
