/*
 * A factory catalog drawer item: the shared base fields plus its own ID.
 */
using System;

namespace SCM.Core.DTO
{
    public class FactoryDrawerDTO : BaseFactoryPrivateDTO
    {
        public Guid F_Drawer_ID;
  
      
    }
}
