/*
 * Keeps LORVAVEX applications as one JSON file per application in the CONFIG/NASAAPPS folder under
 * the base directory. Loading reads every .json file there, lookup reads the file named after an
 * Id, and saving writes the file named after the application's Id, so GetLorvavexApplication finds
 * an application only under the Id it was saved with. Reading and writing go through the Funciones
 * file helpers and CLS_Json.
 */
using System;
using System.Collections.Generic;
using LORVAVEX.PROCNASA.BusinessLayer;
using ServerZeroCore.EntityObjects;
using ServerZeroCore.Global;
using System.IO;

namespace ServerZeroCore.BusinessLayer
{
    public class CLS_LorvavexApplication_BAL
    {
        #region LorvavexApps 
        
        /// <summary>
        ///  Consulta las aplicaciones LORVAVEX
        /// </summary>
        /// <returns></returns>
        public static List<CLS_LorvavexApplication_Info> LoadLorvavexApplications()
        {
            try
            {
                List<CLS_LorvavexApplication_Info> LorvavexAppsList = new List<CLS_LorvavexApplication_Info>();

                string LorvavexAppsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CONFIG", "NASAAPPS");
                // A missing folder gives an empty list, not an error.
                if (Directory.Exists(LorvavexAppsPath))
                {
                    foreach (var file in Directory.GetFiles(LorvavexAppsPath, "*.json"))
                    {
                        // Each file is parsed on its own. A file that fails to read or parse, or
                        // that deserializes to null, is skipped silently and the rest still load.
                        try
                        {
                            // The `as` cast yields null if the deserializer returns another type,
                            // and the next check drops that result.
                            CLS_LorvavexApplication_Info LorvavexAppInfo = CLS_Json.DeserializeObject(Funciones.FileReadAllText(file, 10000), typeof(CLS_LorvavexApplication_Info)) as CLS_LorvavexApplication_Info;
                            if (LorvavexAppInfo != null)
                            {
                                LorvavexAppsList.Add(LorvavexAppInfo);
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                return LorvavexAppsList;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("LoadLorvavexApplications: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Consulta una aplicación LORVAVEX
        /// </summary>
        /// <param name="Id">Identificador de la aplicación LORVAVEX</param>
        /// <returns></returns>
        public static CLS_LorvavexApplication_Info GetLorvavexApplication(string Id)
        {
            try
            {
                // A blank Id returns null at once, before any path is built.
                if(string.IsNullOrWhiteSpace(Id))
                {
                    return null;
                }

                string LorvavexAppsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CONFIG", "NASAAPPS");
                // The Id is used as the file name as given; for example, Id "APP1" reads
                // NASAAPPS/APP1.json.
                string LorvavexAppFile = Path.Combine(LorvavexAppsPath, string.Format("{0}.json", Id));
                if (File.Exists(LorvavexAppFile))
                {
                    // A file that exists but cannot be read or parsed also returns null, so
                    // callers cannot tell it from a missing application.
                    try
                    {
                        CLS_LorvavexApplication_Info LorvavexAppInfo = CLS_Json.DeserializeObject(Funciones.FileReadAllText(LorvavexAppFile, 10000), typeof(CLS_LorvavexApplication_Info)) as CLS_LorvavexApplication_Info;
                        if (LorvavexAppInfo != null)
                        {
                            return LorvavexAppInfo;
                        }
                    }
                    catch
                    {

                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetLorvavexApplication: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Creates the folder when needed, then writes the application to its Id's file, replacing
        /// any earlier content.
        /// </summary>
        public static void SaveApplication(CLS_LorvavexApplication_Info LorvavexAppInfo, out bool IsNew)
        {
            try
            {
                string LorvavexAppsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CONFIG", "NASAAPPS");
                if (!Directory.Exists(LorvavexAppsPath))
                {
                    Directory.CreateDirectory(LorvavexAppsPath);
                }

                string LorvavexAppFile = Path.Combine(LorvavexAppsPath, string.Format("{0}.json", LorvavexAppInfo.Id));
                // IsNew is decided before the write, so it is true only when no file for this Id
                // existed; saving the same application twice reports true, then false.
                IsNew = !File.Exists(LorvavexAppFile);
                
                // GUARDAR APLICACIÓN //
                Funciones.FileWriteAllText(LorvavexAppFile, CLS_Json.SerializeObject(LorvavexAppInfo), 10000);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SaveApplication: {0}", ex.Message));
            }
        }
        #endregion
    }
}
