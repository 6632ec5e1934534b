/*
 * Turns a text option key into an action: PerformOption matches the key without regard to case,
 * runs the task application for "EXEC", and throws for any other key, while failures from the run
 * come back prefixed with the method name.
 */
using ServerZeroCore.Global;
using System;
using System.Collections.Generic;

namespace ServerZero.Classes
{
    public class CLS_MenuOptions
    {
        /// <summary>
        /// Esta función o método ejecuta la opción seleccionada.
        /// </summary>
        /// <param name="OptionKey">Nombre de la opción a llamar (no debe estar vacía).</param>
        public void PerformOption(string OptionKey)
        {
            // Null or blank keys become empty so that ToUpper cannot fail on null, then fall to
            // the default case and throw with an empty name in the message.
            if (string.IsNullOrWhiteSpace(OptionKey)) OptionKey = string.Empty;

            switch (OptionKey.ToUpper())
            {
                case "EXEC":

                    PerformExecuteApplication();                    
                    break;

                default:
                    throw new Exception(string.Format("No existe la opción <{0}>", OptionKey.Trim()));
            }
        }

        private void PerformExecuteApplication()
        {
            try
            {
                ServerZeroCore.Global.Funciones.ExecuteTaskApplication();                
            }
            catch (Exception ex)
            {
                // Only the inner message is kept; the original exception is not attached as the
                // inner exception.
                throw new Exception(string.Format("PerformExecuteApplication: {0}", ex.Message));
            }
        }    

        public List<string> Parameters;
    }
}
