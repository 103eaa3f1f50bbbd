/*
 * Stops a WinForms PropertyGrid from showing its own error dialog. SetProvider searches the grid's
 * direct child controls for the internal PropertyGridView, found by its full type name. Through
 * reflection it overwrites that control's private serviceProvider field with a
 * SilentCancelServiceProvider. The new provider answers only requests for IUIService, returning a
 * SilentCancelUIService tied to the same grid. When the grid view asks that service to show its
 * internal GridErrorDlg form, ShowDialog returns Cancel without showing anything; any other form
 * is shown modally with the grid as owner.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DE.Velmerix.View.Common
{
  public sealed class SilentCancelServiceProvider : IServiceProvider
  {
    #region fields
    private readonly SilentCancelUIService service;
    #endregion

    #region constructor
    /// <summary>
    /// Private, so a provider is only created by SetProvider, one per matching child control, each
    /// with its own SilentCancelUIService.
    /// </summary>
    private SilentCancelServiceProvider(PropertyGrid grid)
    {
      this.service = new SilentCancelUIService(grid);
    }
    #endregion

    #region methods
    /// <summary>
    /// Replaces the service provider of the property grid view so that the grid's error dialog is silently cancelled.
    /// </summary>
    /// <param name="propertyGrid">an instance of the property grid with the changes to the grid view</param>
    public static void SetProvider(PropertyGrid propertyGrid)
    {
      const string propertyName = "serviceProvider";

      // Only direct children are searched; if none has the expected type name, or the field is not
      // found, the grid is left unchanged and no error is raised.
      foreach (Control control in propertyGrid.Controls)
      {
        Type type = control.GetType();
        if (String.Compare(type.FullName, "System.Windows.Forms.PropertyGridInternal.PropertyGridView", StringComparison.OrdinalIgnoreCase) != 0)
          continue;

        FieldInfo propertyGridServiceProviderFieldInfo = type.GetField(propertyName, BindingFlags.NonPublic | BindingFlags.Instance);
        if (propertyGridServiceProviderFieldInfo != null)
        {
          propertyGridServiceProviderFieldInfo.SetValue(control, new SilentCancelServiceProvider(propertyGrid));
        }
      }
    }

    #region IServiceProvider Members
    /// <summary>
    /// Queries the service provider for a service
    /// </summary>
    /// <param name="serviceType">type of service being requested</param>
    /// <returns>the requested service, or null if not found</returns>
    public object GetService(Type serviceType)
    {
      // Every other service type yields null, so any other lookup the grid view makes through this
      // field gets no service.
      if (serviceType == typeof(IUIService))
      {
        return this.service;
      }
      return null;
    }
    #endregion
    #endregion
  }

  internal class SilentCancelUIService : IUIService
  {
    #region fields
    private readonly PropertyGrid propertyGrid;

    private readonly IDictionary styles;
    #endregion

    #region properties
    public IDictionary Styles
    {
      get
      {
        return styles;
      }
    }
    #endregion

    #region constructor
    internal SilentCancelUIService(PropertyGrid grid)
    {
      this.propertyGrid = grid;
      this.styles = new Hashtable();
    }
    #endregion

    #region IUIService Members
    public bool CanShowComponentEditor(object component)
    {
      return false;
    }

    public IWin32Window GetDialogOwnerWindow()
    {
      throw new NotImplementedException();
    }

    public void SetUIDirty()
    {
      throw new NotImplementedException();
    }

    public bool ShowComponentEditor(object component, IWin32Window parent)
    {
      throw new NotImplementedException();
    }

    public DialogResult ShowDialog(Form form)
    {
      // A null form also yields Cancel. The type name comparison ignores case and uses the
      // invariant culture.
      if (form == null || (String.Compare(form.GetType().FullName, "System.Windows.Forms.PropertyGridInternal.GridErrorDlg", true, CultureInfo.InvariantCulture) == 0))
        return DialogResult.Cancel;

      return form.ShowDialog(this.propertyGrid);
    }

    public void ShowError(string message)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Exceptions reported through this overload and the next are dropped without any message.
    /// </summary>
    public void ShowError(Exception ex)
    {
    }

    public void ShowError(Exception ex, string message)
    {
    }

    public void ShowMessage(string message)
    {
      throw new NotImplementedException();
    }

    public void ShowMessage(string message, string caption)
    {
      throw new NotImplementedException();
    }

    public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
    {
      throw new NotImplementedException();
    }

    public bool ShowToolWindow(Guid toolWindow)
    {
      throw new NotImplementedException();
    }
    #endregion
  }
}
