/*
 * Exception that carries an OferentErrorEnum code, set once in the constructor and read through
 * Code.
 */
using System;

namespace Oferent.Helpers
{
    class OferentError: Exception
    {
        private OferentErrorEnum m_Code;

        public OferentError(OferentErrorEnum Code)
        {
            m_Code = Code;
        }

        public OferentErrorEnum Code
        {
            get { return m_Code; }
        }

    }
}
