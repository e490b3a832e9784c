/*
 * Joins the messages of an exception and every nested InnerException, outermost first, with no
 * separator, so "A." wrapping "B." gives "A.B.".
 */
using System;

namespace SydaVan.LL.Exceptions
{
    public static class Helper
    {
        public static string TotalExceptionMessage(Exception except)
        {
            string tot = except.Message; 
            Exception inner = except.InnerException;
            while(inner != null)
            {
                tot += inner.Message;
                inner = inner.InnerException;
            }
            return tot;
        }
    }
}
