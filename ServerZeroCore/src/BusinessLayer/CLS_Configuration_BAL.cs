/*
 * Passes configuration requests to one CLS_Configuration_DAL instance, which holds the
 * DS_Configuration data set and its file path. Reads, deletes and general settings are forwarded
 * as they are. The Save methods for tasks, email settings, email templates and scheduled tasks add
 * one decision: insert when the entity has no Key, update otherwise. Those four Save methods,
 * EnableScheduledTask and DisableScheduledTask rewrap exceptions with a name prefix; every other
 * member lets the data layer's exceptions through unchanged.
 */
using System;
using ServerZeroCore.DataLayer;
using ServerZeroCore.EntityObjects;

namespace ServerZeroCore.BusinessLayer
{
    public class CLS_Configuration_BAL
    {
        #region Atributos de Clase
        
        /// <summary>
        /// The single data-layer instance behind every member. Either constructor creates it and no
        /// shown code replaces it, so all calls on one CLS_Configuration_BAL share the same
        /// configuration state.
        /// </summary>
        CLS_Configuration_DAL ConfigurationDal;

        #endregion

        #region Metodos de acceso

        /// <summary>
        /// Reads and writes the path held by the data layer, changing the file it works with after
        /// construction.
        /// </summary>
        public string ConfigurationPath { get { return ConfigurationDal.ConfigurationPath; } set { ConfigurationDal.ConfigurationPath = value; } }
        
        public DS_Configuration Configuration { get { return ConfigurationDal.Configuration; } }
        #endregion

        #region Constructor

        public CLS_Configuration_BAL()
        {
            ConfigurationDal = new CLS_Configuration_DAL();
        }

        /// <summary>
        /// Passes the path to the data layer's constructor; the parameterless form passes none and
        /// leaves the path to the data layer.
        /// </summary>
        public CLS_Configuration_BAL(string ConfigurationPath)
        {
            ConfigurationDal = new CLS_Configuration_DAL(ConfigurationPath);
        }
        #endregion

        #region Metodos Generales

        /// <summary>
        /// Loading and saving are handed to the data layer whole, with no error prefix added here.
        /// </summary>
        public void LoadConfiguration()
        {
            ConfigurationDal.LoadConfiguration();
        }

        public void SaveConfiguration()
        {
            ConfigurationDal.SaveConfiguration();
        }
        #endregion

        #region Tasks
                
        /// <summary>
        /// Each entity type has a row overload, for a DS_Configuration row the caller already
        /// holds, and a key overload that leaves the lookup to the data layer.
        /// </summary>
        public CLS_Task_Info GetEntityTask(DS_Configuration.TaskRow TaskRow)
        {
            return ConfigurationDal.GetEntityTask(TaskRow);
        }

        public CLS_Task_Info GetEntityTask(string TaskKey)
        {
            return ConfigurationDal.GetEntityTask(TaskKey);
        }

        public CLS_Task_Info GetEntityTaskByScheduledTask(string ScheduledTaskKey)
        {
            return ConfigurationDal.GetEntityTaskByScheduledTask(ScheduledTaskKey);
        }

        /// <summary>
        /// A null TaskInfo returns null without touching the data layer. A blank or whitespace Key
        /// means a new task and goes to InsertTask; any other Key goes to UpdateTask, and the
        /// string the data layer returns is passed back.
        /// </summary>
        public string SaveTask(CLS_Task_Info TaskInfo)
        {
            try
            {
                if (TaskInfo != null)
                {
                    // NO HAY ID //
                    if (string.IsNullOrWhiteSpace(TaskInfo.Key))
                    {
                        return ConfigurationDal.InsertTask(TaskInfo);
                    }

                    // HAY ID //
                    return ConfigurationDal.UpdateTask(TaskInfo);
                }

                return null;
            }
            catch (Exception ex)
            {
                // Only the message survives, prefixed with "SaveTask: ", so callers see a plain
                // Exception whatever the data layer threw.
                throw new Exception(string.Format("SaveTask: {0}", ex.Message));
            }
        }

        public bool DeleteTask(string TaskKey)
        {
            return ConfigurationDal.DeleteTask(TaskKey);
        }
        #endregion

        #region Email Config
        
        /// <summary>
        /// Without a row, the data layer decides which email configuration to return.
        /// </summary>
        public CLS_EmailConfig_Info GetEntityEmailConfig()
        {
            return ConfigurationDal.GetEntityMailConfig();
        }

        public CLS_EmailConfig_Info GetEntityEmailConfig(DS_Configuration.EmailConfigRow EmailConfigRow)
        {
            return ConfigurationDal.GetEntityMailConfig(EmailConfigRow);
        }

        /// <summary>
        /// Same null, insert and update rule as SaveTask, keyed on EmailConfigInfo.Key.
        /// </summary>
        public string SaveEmailConfig(CLS_EmailConfig_Info EmailConfigInfo)
        {
            try
            {
                if (EmailConfigInfo != null)
                {
                    // NO HAY ID //
                    if (string.IsNullOrWhiteSpace(EmailConfigInfo.Key))
                    {
                        return ConfigurationDal.InsertMailConfig(EmailConfigInfo);
                    }

                    // HAY ID //
                    return ConfigurationDal.UpdateMailConfig(EmailConfigInfo);
                }

                return null;
            }
            catch (Exception ex)
            {
                // Errors from here carry the prefix "SaveMailConfig: ", which is the text to
                // search for in logs.
                throw new Exception(string.Format("SaveMailConfig: {0}", ex.Message));
            }
        }

        public bool DeleteEmailConfig(string EmailConfigKey)
        {
            return ConfigurationDal.DeleteMailConfig(EmailConfigKey);
        }
        #endregion

        #region Email template
        
        public CLS_EmailTemplate_Info GetEntityEmailTemplate(DS_Configuration.EmailTemplateRow EmailTemplateRow)
        {
            return ConfigurationDal.GetEntityEmailTemplate(EmailTemplateRow);
        }

        public CLS_EmailTemplate_Info GetEntityEmailTemplate(string EmailTemplateKey)
        {
            return ConfigurationDal.GetEntityEmailTemplate(EmailTemplateKey);
        }

        /// <summary>
        /// Same rule keyed on EmailTemplateInfo.Key; errors carry the prefix "SaveMailTemplate: ".
        /// </summary>
        public string SaveEmailTemplate(CLS_EmailTemplate_Info EmailTemplateInfo)
        {
            try
            {
                if (EmailTemplateInfo != null)
                {
                    // NO HAY ID //
                    if (string.IsNullOrWhiteSpace(EmailTemplateInfo.Key))
                    {
                        return ConfigurationDal.InsertEmailTemplate(EmailTemplateInfo);
                    }

                    // HAY ID //
                    return ConfigurationDal.UpdateEmailTemplate(EmailTemplateInfo);
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SaveMailTemplate: {0}", ex.Message));
            }
        }

        public bool DeleteEmailTemplate(string EmailTemplateKey)
        {
            return ConfigurationDal.DeletEmailTemplate(EmailTemplateKey);
        }
        #endregion

        #region ScheduledTask
        
        public CLS_ScheduledTask_Info GetEntityScheduledTask(DS_Configuration.ScheduledTaskRow ScheduledTaskRow)
        {
            return ConfigurationDal.GetEntityScheduledTask(ScheduledTaskRow);
        }

        public CLS_ScheduledTask_Info GetEntityScheduledTask(string ScheduledTaskKey)
        {
            return ConfigurationDal.GetEntityScheduledTask(ScheduledTaskKey);
        }

        /// <summary>
        /// Same null, insert and update rule as the other Save methods, keyed on
        /// ScheduledTaskInfo.Key.
        /// </summary>
        public string SaveScheduledTask(CLS_ScheduledTask_Info ScheduledTaskInfo)
        {
            try
            {
                if (ScheduledTaskInfo != null)
                {
                    // NO HAY ID //
                    if (string.IsNullOrWhiteSpace(ScheduledTaskInfo.Key))
                    {
                        return ConfigurationDal.InsertScheduledTask(ScheduledTaskInfo);
                    }

                    // HAY ID //
                    return ConfigurationDal.UpdateScheduledTask(ScheduledTaskInfo);
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SaveScheduledTask: {0}", ex.Message));
            }
        }

        public bool DeleteScheduledTask(string ScheduledTaskKey)
        {
            return ConfigurationDal.DeleteScheduledTask(ScheduledTaskKey);
        }

        /// <summary>
        /// Enabling and disabling both go through the data layer's EnableScheduledTask, with true
        /// here and false in DisableScheduledTask; the returned bool is passed back unchanged.
        /// </summary>
        public bool EnableScheduledTask(string ScheduledTaskKey)
        {
            try
            {
                return ConfigurationDal.EnableScheduledTask(ScheduledTaskKey, true);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("EnableScheduledTask: {0}", ex.Message));
            }
        }

        public bool DisableScheduledTask(string ScheduledTaskKey)
        {
            try
            {
                return ConfigurationDal.EnableScheduledTask(ScheduledTaskKey,false);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("DisableScheduledTask: {0}", ex.Message));
            }
        }
        #endregion

        #region General Config

        public CLS_GeneralConfig_Info GetEntityGeneralConfig(DS_Configuration.GeneralConfigRow GeneralConfigRow)
        {
            return ConfigurationDal.GetEntityGeneralConfig(GeneralConfigRow);
        }

        /// <summary>
        /// Without a row, the data layer decides which general configuration to return.
        /// </summary>
        public CLS_GeneralConfig_Info GetEntityGeneralConfig() 
        {
            return ConfigurationDal.GetEntityGeneralConfig();
        }

        /// <summary>
        /// General settings have no insert-or-update branch: the object goes straight to the data
        /// layer, with no null check and no error prefix.
        /// </summary>
        public void SaveGeneralConfig(CLS_GeneralConfig_Info GeneralConfigInfo)
        {
            ConfigurationDal.SaveGeneralConfig(GeneralConfigInfo);
        }
        #endregion

        #region Diagnosticar LORVAVEX APPS
        
        /// <summary>
        /// The answer comes entirely from the data layer; nothing is checked here.
        /// </summary>
        public bool ApplicationIsMonitoring(string ApplicationId)
        {
            return ConfigurationDal.ApplicationIsMonitoring(ApplicationId);
        }
        #endregion
    }
}
