/*
 * Factory profile fields added to BaseUserDTO: name spelling, origin, logo, tax and bank accounts,
 * short names, brand and show and administrator flags.
 */
namespace Velnera.Common.DTO
{
    public class FactoryDTO : BaseUserDTO
    {

        public string NamePinYin;

        public string Origin;
        public bool IsForeign;
        public string Logo;
        public string TaxAccount;
        public string BankAccount;
        public bool IsShow;
        public string ShortName;
        public string EnglishShortName;
        public string Brand;

        public bool IsAdministrator;


    } 
}
