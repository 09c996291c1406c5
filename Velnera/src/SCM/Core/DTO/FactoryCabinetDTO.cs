/*
 * A factory catalog cabinet item: the shared base fields plus its own ID.
 */
using System;

namespace SCM.Core.DTO
{
    public class FactoryCabinetDTO :BaseFactoryPrivateDTO
    {
        public Guid F_Cabinet_ID;


   

    }
}
