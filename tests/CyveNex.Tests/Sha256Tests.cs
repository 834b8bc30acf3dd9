using System;
using System.Text;
using Xunit;

namespace CyveNex.Tests
{
    public class Sha256Tests
    {
        /// <summary>
        /// The digest of the standard's one-block example "abc".
        /// </summary>
        [Fact]
        public void DigestOfAbc()
        {
            byte[] hash = new ThirdPartyTools.SHA256().ComputeHash(Encoding.ASCII.GetBytes("abc"));
            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", BitConverter.ToString(hash).Replace("-", ""));
        }
    }
}
