/*
 * Two drawing-database helpers: one finds the current viewport of the active space, and the other
 * loads the active layout's plot style table into a rendering context.
 */
using System;
using Teigha.Runtime;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.GraphicsInterface;
using log4net;
using Exception = Teigha.Runtime.Exception;



namespace DwgGrillToolControl
{
  class Aux
  {
    /// <summary>
    /// In tiled model space, the current viewport table record is the answer. Otherwise the current
    /// space's layout supplies its own current viewport.
    /// </summary>
    public static ObjectId active_viewport_id(Database database)
    {
      if (database.TileMode)
        return database.CurrentViewportTableRecordId;
      using (BlockTableRecord blockTableRecord = (BlockTableRecord)database.CurrentSpaceId.GetObject(OpenMode.ForRead))
      {
        Layout layout = (Layout)blockTableRecord.LayoutId.GetObject(OpenMode.ForRead);
        return layout.CurrentViewportId;
      }
    }

    /// <summary>
    /// Reads PlotPlotStyles when generating a plot and ShowPlotStyles otherwise. It does nothing
    /// when that flag is off, when no style sheet is named, or when the host finds no file.
    /// </summary>
    public static void preparePlotstyles(Database database, ContextForDbDatabase ctx)
    {
      using (BlockTableRecord blockTableRecord = (BlockTableRecord)database.CurrentSpaceId.GetObject(OpenMode.ForRead))
      {
        using (Layout layout = (Layout)blockTableRecord.LayoutId.GetObject(OpenMode.ForRead))
        {
          if ((((Context)ctx).IsPlotGeneration ? layout.PlotPlotStyles : layout.ShowPlotStyles) && layout.CurrentStyleSheet.Length > 0)
          {
            string str = ((HostAppServ)HostApplicationServices.Current).FindFile(layout.CurrentStyleSheet, database, FindFileHint.Default);
            if (str.Length > 0)
            {
              using (FileStreamBuf streamBuf = new FileStreamBuf(str))
                ctx.LoadPlotStyleTable((StreamBuf)streamBuf);
            }
          }
        }
      }
    }
  }
}
