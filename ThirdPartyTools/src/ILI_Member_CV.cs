/*
 * Value-type member record of string fields, including SVN and Group; assigning it copies every
 * field.
 */
namespace ThirdPartyTools
{
    public struct ILI_Member_CV
    {
        public string Applicant;
        public string Name;
        public string Password;
        public string Tools;
        public string SVN;
        public string Email;
        public string Group;
        public string ExpirationDate;
    }
}
