/*
 * Stores a chosen UI language and reapplies localized designer resources to an open form.
 * SetDefaultLanguage saves the language setting and notifies LocaleStrs. LoadLanguage reads that
 * saved setting and sets the current thread's UI culture, so the ComponentResourceManager resolves
 * resources for that culture. It then applies the form's own resources and walks its controls,
 * tool strips and nested menu items, applying resources by each component's Name. A language
 * passed to SetDefaultLanguage only shows on a form after LoadLanguage is called for it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TeklaForm.Properties;

namespace TeklaForm
{
    static class LanguageHelper
    {
        public static void SetDefaultLanguage(string lang)
        {
            GlobalSettings.Default.DefaultLanguage = lang;
            // Persisting here is what lets LoadLanguage, and later sessions, read the new choice
            // from the setting.
            GlobalSettings.Default.Save();
            LocaleStrs.ChangeLanguage();
        }

        public static void LoadLanguage(Form form, Type formtype)
        {
            if (form != null)
            {
                string lang = GlobalSettings.Default.DefaultLanguage;
                // An unrecognized culture name makes the CultureInfo constructor throw, before any
                // resources are touched.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
                // formtype selects which form's resources are used, so it should be the type whose
                // designer resources belong to this form.
                ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(formtype);
                // "$this" is the resource key the designer uses for the form's own properties,
                // such as its caption and size.
                resources.ApplyResources(form, "$this");
                AppLang(form, resources);
            }
        }

        private static void AppLang(Control control, ComponentResourceManager resources)
        {
            // MenuStrip derives from ToolStrip, so it must be tested first; items without drop-downs
            // (separators, text and combo boxes) only get their own resources.
            if (control is MenuStrip)
            {
                resources.ApplyResources(control, control.Name);

                MenuStrip menu = (MenuStrip)control;
                if (menu.Items.Count > 0)
                {
                    foreach (ToolStripItem item in menu.Items)
                    {
                        if (item is ToolStripDropDownItem)
                            AppLang((ToolStripDropDownItem)item, resources);
                        else
                            resources.ApplyResources(item, item.Name);
                    }
                }
            }
            else if (control is ToolStrip)
            {
                resources.ApplyResources(control, control.Name);

                ToolStrip menu = (ToolStrip)control;
                if (menu.Items.Count > 0)
                {
                    foreach (ToolStripItem item in menu.Items)
                    {
                        if (item is ToolStripDropDownItem)
                            AppLang((ToolStripDropDownItem)item, resources);
                        else
                            resources.ApplyResources(item, item.Name);
                    }
                }
            }
            // Each child is localized here before the recursive call, which handles that child's
            // own children and strip items.
            foreach (Control control1 in control.Controls)
            {
                resources.ApplyResources(control1, control1.Name);
                AppLang(control1, resources);
            }
            if (control is Form)
            {
                resources.ApplyResources(control, control.Name);
            }
        }

        /// <summary>
        /// Recursing on drop-down items reaches submenus at any depth, while leaf items only get
        /// their own resources.
        /// </summary>
        private static void AppLang(ToolStripDropDownItem item, ComponentResourceManager resources)
        {
            resources.ApplyResources(item, item.Name);
            if (item.DropDownItems.Count > 0)
            {
                foreach (ToolStripItem ndropitem in item.DropDownItems)
                {
                    if (ndropitem is ToolStripDropDownItem)
                        AppLang((ToolStripDropDownItem)ndropitem, resources);
                    else
                        resources.ApplyResources(ndropitem, ndropitem.Name);
                }
            }
        }
    }
}
