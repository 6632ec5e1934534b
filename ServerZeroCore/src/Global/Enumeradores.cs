/*
 * Holds the enumerations shared by tasks and their results, nested in one class so that they are
 * referenced as Enumeradores.eTipoTarea and so on.
 */
namespace ServerZeroCore.Global
{
    /// <summary>
    /// Enumeraciones de tareas, periodicidades, modos de ejecución y estatus de ejecución.
    /// Cada estatus tiene éxito = 1, falla = 2 y éxito después de reintentos = 3 (CLS_Monitor_BAL.ExecutedSuccessfully cuenta 1 y 3 como éxito).
    /// </summary>
    public class Enumeradores
    {
        /// <summary>
        /// NINGUNO is 0, the value an unset field of this type holds. Task types 1 to 8 each have a
        /// status enum below; EJECUTAR_COMANDO_SQL has none.
        /// </summary>
        public enum eTipoTarea
        {
            NINGUNO = 0,
            EJECUTAR_APLICACION = 1,
            LISTA_DE_TAREAS = 2,
            ENVIAR_CORREO = 3,
            ENVIAR_NOTIFICACION_PUSH = 4,
            MONITOREAR_APLICACION = 5,
            MONITOREAR_BASE_DE_DATOS = 6,
            MONITOREAR_EQUIPO_EN_RED = 7,
            EJECUTAR_PROCESO = 8,
            EJECUTAR_COMANDO_SQL = 9
        }

        public enum ePeriodicidad
        {
            /// <summary>
            /// Matches the value of an unset field, like NINGUNO above.
            /// </summary>
            INDEFINIDO = 0,
            FECHA_ESPECIFICA = 1,
            DIARIO = 2,
            SEMANAL = 3,
            MENSUAL = 4,
            MONITOREO = 5
        }

        /// <summary>
        /// Has no members, so only a cast or default(eReglasMensuales), which is 0, gives it a
        /// value.
        /// </summary>
        public enum eReglasMensuales
        {
        }

        /// <summary>
        /// Starts at 1 with no zero member, so an unset field holds 0, which matches none of these
        /// names and fails Enum.IsDefined.
        /// </summary>
        public enum eModoEjecucion
        {
            PROGRAMADO = 1,
            REINTENTO = 2,
            LISTA_DE_TAREAS = 3,
            CONDICIONAL = 4
        }

        /// <summary>
        /// Its values match those of the other status enums, so statuses of different task types
        /// can be compared by number rather than by name.
        /// </summary>
        public enum eEstatusEjecutarAplicacion
        {
            APLICACION_EJECUTADA_CORRECTAMENTE = 1,
            APLICACION_NO_EJECUTADA_CORRECTAMENTE = 2,
            APLICACION_EJECUTADA_CORRECTAMENTE_DESPUES_DE_REINTENTOS = 3
        }

        public enum eEstatusEjecutarListaDeTareas
        {
            TODAS_LAS_TAREAS_SE_EJECUTARON_CORRECTAMENTE = 1,
            NO_TODAS_LAS_TAREAS_SE_EJECUTARON_CORRECTAMENTE = 2,
            TODAS_LAS_TAREAS_SE_EJECUTARON_CORRECTAMENTE_DESPUES_DE_REINTENTOS = 3
        }

        public enum eEstatusEnviarCorreo
        {
            CORREO_ENVIADO = 1,
            CORREO_NO_PUDO_SER_ENVIADO = 2,
            CORREO_ENVIADO_DESPUES_DE_REINTENTOS = 3
        }

        public enum eEstatusEnviarNotificacionPush
        {
            NOTIFICACION_PUSH_ENVIADA = 1,
            NOTIFICACION_PUSH_NO_PUDO_SER_ENVIADA = 2,
            NOTIFICACION_PUSH_ENVIADA_DESPUES_DE_REINTENTOS = 3
        }

        /// <summary>
        /// The identifier keeps its accented letter, and every reference must spell it the same
        /// way.
        /// </summary>
        public enum eEstatusMonitorearAplicación
        {
            RESPONDE_CORRECTAMENTE = 1,
            NO_RESPONDE_CORRECTAMENTE = 2,
            RESPONDE_CORRECTAMENTE_DESPUES_DE_REINTENTOS = 3
        }

        public enum eEstatusMonitorearBaseDeDatos
        {
            BASE_DE_DATOS_RESPONDE_CORRECTAMENTE = 1,
            BASE_DE_DATOS_INACCESIBLE = 2,
            BASE_DE_DATOS_RESPONDE_CORRECTAMENTE_DESPUES_DE_REINTENTOS = 3
        }

        public enum eEstatusMonitorearEquipoEnRed
        {
            EQUIPO_EN_RED_RESPONDE_CORRECTAMENTE = 1,
            EQUIPO_EN_RED_INACCESIBLE = 2,
            EQUIPO_EN_RED_RESPONDE_CORRECTAMENTE_DESPUES_DE_REINTENTOS = 3
        }

        public enum eEstatusEjecutarProceso
        {
            PROCESO_EJECUTADO_CORRECTAMENTE = 1,
            PROCESO_NO_EJECUTADO_CORRECTAMENTE = 2,
            PROCESO_EJECUTADO_CORRECTAMENTE_DESPUES_DE_REINTENTOS = 3
        }
    }
}
