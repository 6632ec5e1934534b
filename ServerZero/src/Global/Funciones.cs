namespace ServerZero.Global
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using LORVAVEX.PROCNASA.BusinessLayer;
    using ServerZeroCore.BusinessLayer;
    using ServerZeroCore.EntityObjects;
    using ServerZeroCore.Global;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    internal class Funciones
    {
        #region - UIHelper: -
        public static Point CalculateCenter(Point Location, Size FormSize, Size ParentSize)
        {
            // Returns the top-left point that centres a box of FormSize on a box of ParentSize
            // placed at Location. Example: Location (100,100), FormSize 400x300 and ParentSize
            // 200x100 give (0,0). Odd size differences are truncated by integer division.
            return new Point(Location.X - (FormSize.Width-ParentSize.Width)/2, Location.Y-(FormSize.Height - ParentSize.Height)/2);
        }
        #endregion
        #region - UIEvents: -
        /// <summary>
        /// Esta función retorna el row selectedo en un grid.
        /// </summary>
        /// <param name="gv"></param>
        /// <returns></returns>
        public static DataRow GetSelectedRow(GridView gv)
        {
            // Only the first selected row that is not a group row is used. The result is null when
            // nothing is selected, only group rows are selected, or the row is not a DataRowView.
            gv.GetSelectedRows();

            int[] selection = gv.GetSelectedRows();
            System.Collections.Generic.List<int> rows = new System.Collections.Generic.List<int>();
            foreach (int i in selection)
            {
                if (gv.IsGroupRow(i) == false)
                {
                    rows.Add(i);
                    break;
                }
            }

            if (rows.Count <= 0)
            {
                return null;
            }

            DataRowView rowView = gv.GetRow(rows[0]) as DataRowView;
            if (rowView != null)
            {
                return rowView.Row;
            }

            return null;
        }
        /// <summary>
        /// Esta función retorna los rows selectionados en un grid.
        /// </summary>
        /// <param name="m_view"></param>
        /// <returns></returns>
        public static int[] GetSelectedRows(GridView m_view)
        {
            // The selection is returned only while the mouse is over a row; otherwise the result
            // is null, not an empty array.
            Point gridCoordinate = m_view.GridControl.PointToClient(System.Windows.Forms.Control.MousePosition);
            GridHitInfo ghi = m_view.CalcHitInfo(gridCoordinate);
            if (ghi != null && ghi.InRow)
            {
                return m_view.GetSelectedRows();
            }

            return null;
        }
        /// <summary>
        /// Esta función indica si el mouse selecciona un row en el grid.
        /// </summary>
        /// <param name="m_view"></param>
        /// <returns></returns>
        public static bool IsRow(GridView m_view)
        {
            Point gridCoordinate = m_view.GridControl.PointToClient(System.Windows.Forms.Control.MousePosition);
            GridHitInfo ghi = m_view.CalcHitInfo(gridCoordinate);
            // Group rows count as not being a row.
            return ghi != null && ghi.InRow && !ghi.InGroupRow;
        }
        /// <summary>
        /// Esta función retorna el row handle del row actual del grid.
        /// </summary>
        /// <param name="m_view"></param>
        /// <returns></returns>
        public static int GetRowHandle(GridView m_view)
        {
            // The handle comes from the current mouse position, so it only reflects the intended
            // row when called from a mouse event.
            Point gridCoordinate = m_view.GridControl.PointToClient(System.Windows.Forms.Control.MousePosition);
            GridHitInfo ghi = m_view.CalcHitInfo(gridCoordinate);
            return ghi.RowHandle;
        }
        #endregion

        /// <summary>
        /// Esta función envía un request para indicar el estatus de una aplicación que es monitoreada por el servicio de monitoreo como un LORVAVEX apalanca.
        /// 
        /// El estatus de monitoreo se envía sólo cuando el valor de la tarea es 5 => Monitorear aplicación
        /// </summary>
        /// <param name="ConfigurationBal"></param>
        /// <param name="Client"></param>
        /// <param name="TaskInfo"></param>
        public static void SendMonitoringStatus(CLS_Configuration_BAL ConfigurationBal, CLS_ServerZeroClient Client, CLS_Task_Info TaskInfo)
        {
            try
            {
                // Nothing is sent, and no error is raised, unless the task is an application
                // monitoring task with a non-blank AppId. The monitoring state is read from the
                // configuration.
                if (TaskInfo!=null && !string.IsNullOrWhiteSpace(TaskInfo.AppId) && TaskInfo.TaskType == Enumeradores.eTipoTarea.MONITOREAR_APLICACION)
                {
                    bool IsMonitoring = ConfigurationBal.ApplicationIsMonitoring(TaskInfo.AppId);
                    SendMonitoringStatus(ConfigurationBal, Client, TaskInfo, IsMonitoring);                                        
                }                
            }
            catch (Exception ex)
            {
                // Errors are rethrown as a new exception whose message is prefixed with the method
                // name.
                throw new Exception(string.Format("SendMonitoringStatus: {0}", ex.Message));
            }
        }


        /// <summary>
        /// Esta función envía un request para indicar el estatus de una aplicación que es monitoreada por el servicio de monitoreo como un LORVAVEX apalanca.
        /// 
        /// El estatus de monitoreo se envía sólo cuando el valor de la tarea es 5 => Monitorear aplicación
        /// </summary>
        /// <param name="ConfigurationBal"></param>
        /// <param name="Client"></param>
        /// <param name="TaskInfo"></param>
        public static void SendMonitoringStatus(CLS_Configuration_BAL ConfigurationBal, CLS_ServerZeroClient Client, CLS_Task_Info TaskInfo, bool IsMonitoring)
        {
            try
            {
                // The same filter is repeated here so that callers passing a known state are
                // limited to the same tasks.
                if (TaskInfo != null && !string.IsNullOrWhiteSpace(TaskInfo.AppId) && TaskInfo.TaskType == Enumeradores.eTipoTarea.MONITOREAR_APLICACION)
                {
                    CLS_ServerZeroClient.Request request = new CLS_ServerZeroClient.Request();
                    // The request id alone carries the state; the data is only the AppId.
                    request.Id = IsMonitoring ? "SEND_MONITORING_STATUS" : "SEND_NOT_MONITORING_STATUS";
                    request.ResquestType = CLS_ServerZeroClient.eRequestType.Operation;
                    request.Data = TaskInfo.AppId;
                    Client.SendRequest(request);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SendMonitoringStatus: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Esta función retorna la colección de imagenes de los tipos de tareas.
        /// </summary>
        /// <returns></returns>
        public static ImageCollection GetTaskTypesImages()
        {
            try
            {
                // The order of these images is the image index used in
                // GetTaskTypesImageComboBoxItem. For example, task type 5 (Monitorear aplicación)
                // uses image 4, so inserting or moving an image shifts every icon.
                ImageCollection ImageList = new ImageCollection();

                ImageList.AddImage(Properties.Resources.ejecutar_aplicacion_16x16);
                ImageList.AddImage(Properties.Resources.lista_de_tareas_16x16);
                ImageList.AddImage(Properties.Resources.enviar_correo_16x16);
                ImageList.AddImage(Properties.Resources.enviar_notificacion_push_16x16);
                ImageList.AddImage(Properties.Resources.monitorear_applicacion_16x16);
                ImageList.AddImage(Properties.Resources.monitorear_base_de_datos_16x16);
                ImageList.AddImage(Properties.Resources.monitorear_equipo_en_red_16x16);
                ImageList.AddImage(Properties.Resources.ejecutar_proceso_16x16);

                return ImageList;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetTaskImages: {0}", ex.Message));
            }
        }             

        /// <summary>
        /// Esta función retorna el repository item image combobox de los tipos de tareas.
        /// </summary>
        /// <returns></returns>
        public static RepositoryItemImageComboBox GetTaskTypesrepositoryItemImageComboBox()
        {
            return GetTaskTypesrepositoryItemImageComboBox(true);
        }

        /// <summary>
        /// Esta función retorna el repository item image combobox de los tipos de tareas.
        /// </summary>
        /// <param name="ShowText"></param>
        /// <returns></returns>
        public static RepositoryItemImageComboBox GetTaskTypesrepositoryItemImageComboBox(bool ShowText)
        {
            try
            {
                ImageCollection ImageList = Funciones.GetTaskTypesImages();

                RepositoryItemImageComboBox repositoryItemImageComboBox = new RepositoryItemImageComboBox();
                repositoryItemImageComboBox.AutoHeight = false;

                // The same collection serves both sizes, so the icons are always the 16x16 images.
                repositoryItemImageComboBox.LargeImages = ImageList;
                repositoryItemImageComboBox.SmallImages = ImageList;
                
                repositoryItemImageComboBox.Items.AddRange(GetTaskTypesImageComboBoxItem());

                // Without text, only the descriptions are blanked. The values and images stay, so
                // the column shows only the icons.
                if (ShowText==false)
                {
                    foreach (ImageComboBoxItem imageComboBoxItem in repositoryItemImageComboBox.Items)
                    {
                        imageComboBoxItem.Description = string.Empty;
                    }
                }

                return repositoryItemImageComboBox;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetTaskTypesrepositoryItemImageComboBox: {0}", ex.Message));
            }
        }
        /// <summary>
        /// Esta función retorna la colección de items para mostrar en las opciones del control repository item image combobox de los tipos de tareas.
        /// </summary>
        /// <returns></returns>
        public static ImageComboBoxItem[] GetTaskTypesImageComboBoxItem()
        {
            try
            {
                // Each item is a caption, a numeric task type value from 1 to 8 and an image index
                // equal to the value minus one. The TaskType column must hold these numbers for an
                // item to match.
                return new ImageComboBoxItem[] {
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Ejecutar aplicación", (int)Enumeradores.eTipoTarea.EJECUTAR_APLICACION, 0),
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Ejecutar lista de tareas", (int)Enumeradores.eTipoTarea.LISTA_DE_TAREAS, 1),
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Enviar correo", (int)Enumeradores.eTipoTarea.ENVIAR_CORREO, 2),
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Enviar notificación push", (int)Enumeradores.eTipoTarea.ENVIAR_NOTIFICACION_PUSH, 3),
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Monitorear aplicación", (int)Enumeradores.eTipoTarea.MONITOREAR_APLICACION, 4),
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Monitorear base de datos", (int)Enumeradores.eTipoTarea.MONITOREAR_BASE_DE_DATOS, 5),
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Monitorear equipo en red", (int)Enumeradores.eTipoTarea.MONITOREAR_EQUIPO_EN_RED, 6),
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Ejecutar proceso", (int)Enumeradores.eTipoTarea.EJECUTAR_PROCESO, 7)}
                    ;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetTaskTypesImageComboBoxItem: {0}", ex.Message));
            }
        }
    }
}
