// Stand-in for Aspose.Email's licence loader (a paid library). It never accepts a licence.
using System;
using System.IO;

namespace Aspose.Email
{
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is not valid.");
        }
    }
}
