/*
 * Search filter for factory buses: visibility, name, model and manufacturer.
 */
namespace Velnera.Common.DTO
{
   public  class QueryFactoryBusDTO
    {
       public bool IsShow;
       public string F_Name;
       public string F_Model;
       public string F_Manufacturer_Name;
    }
}
