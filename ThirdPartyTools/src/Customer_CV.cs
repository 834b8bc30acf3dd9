/*
 * Mutable class holding a customer's text fields, plus a Valid flag that starts false.
 */
namespace ThirdPartyTools
{
    public  class Customer_CV
    {

        public string Applicant;
        public string Name;
        public string Password;
        public string Tools;
        public string ExpirationDate;
        public bool Valid = false;
        public string  Email;
    }
}
