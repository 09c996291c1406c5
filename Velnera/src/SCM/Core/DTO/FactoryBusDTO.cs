/*
 * A factory catalog bus item: the base fields plus its ID and a type number.
 */
using System;

namespace SCM.Core.DTO
{
  public  class FactoryBusDTO :BaseFactoryPrivateDTO
  {
      public Guid F_Bus_ID;
      public int F_Type;
  
  }
}
