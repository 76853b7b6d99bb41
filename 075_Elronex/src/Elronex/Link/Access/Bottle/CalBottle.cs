/*
 * Parses a comma-separated calibration bottle definition into a part number or custom label plus a
 * list of CalGas entries, and turns a bottle back into display text and a config-file line. Equals
 * and GetHashCode both compare ToCfgFormat output, and GasMediator writes that same string to the
 * custom bottle file. CalBottleInitializer exposes resource strings that GasMediator reads by
 * reflection as the built-in bottle definitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Elronex.Link;
using Elronex.Link.Elronex.Link.Access.Bottle;
using Elronex.Internationalization;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;
namespace Elronex.Link.Access.Bottle
{
    #region CalBottle

    public class CalBottle : IEnumerable
    {
        /// <summary>
        /// Gas entries in input order; the order is part of ToCfgFormat and so also of equality.
        /// </summary>
        private List<CalGas> gasses = new List<CalGas>();
        /// <summary>
        /// Stays 0 for null input, a custom first field or a non-numeric one; ToString shows 0 as
        /// the resCustom text.
        /// </summary>
        private Int64 partNumber;
        /// <summary>
        /// One of the resNitrogenBalance, resAirBalance or resUnspecified strings, picked from the
        /// raw input's ending; ToCfgFormat does not write it.
        /// </summary>
        private string makeUpGas;
        /// <summary>
        /// Set only when the first field contains the resCustom text, and then holds that whole
        /// field.
        /// </summary>
        private string custom;

        /// <summary>
        /// Expects a first field followed by one CalGas field per gas; for example
        /// "100,50-PPM-CO,NB" takes makeUpGas from resNitrogenBalance, strips ",NB", then gives
        /// partNumber 100 and one gas parsed from "50-PPM-CO".
        /// </summary>
        public CalBottle(string fromResource)
        {
            // A null input leaves an empty bottle: no gasses, partNumber 0, and makeUpGas and
            // custom null.
            if (fromResource == null) return;

            // Must run before the Replace calls below, which strip the NB/AB suffix it inspects.
            SetMakeupGas(fromResource);
            // Each marker is removed wherever it appears in the string, not only at the end.
            fromResource = fromResource.Replace(", NB", "");
            fromResource = fromResource.Replace(",NB", "");
            fromResource = fromResource.Replace(", AB", "");
            fromResource = fromResource.Replace(",AB", "");
            fromResource = fromResource.Replace(", B", "");
            fromResource = fromResource.Replace(",B", "");
            string[] calGasses = fromResource.Split(new char[] { ',' });
            // A substring match against the localized resCustom text; ToCfgFormat starts every
            // line with that text, so lines reloaded from the config file take this branch.
            if (calGasses[0].Contains(ResourceStrings.GetString("resCustom"))) // contains "custom"
            {
                custom = calGasses[0];
            }
            else
            {
                // TryParse writes 0 on failure, so a non-numeric first field ends up shown as the
                // resCustom label by ToString.
                if (Int64.TryParse(calGasses[0], out partNumber))
                {}
            }
            // Reads field i + 1 so field 0 is skipped; with only a first field the loop runs zero
            // times and the bottle has no gasses.
            for (int i = 0; i < calGasses.Length - 1; i++)
            {//skip the first number
                // Each gas field must split on '-' into at least three parts, or the CalGas
                // constructor throws IndexOutOfRangeException.
                gasses.Add(new CalGas(calGasses[i + 1]));
            }
        }

        /// <summary>
        /// Equal when the config strings match, so the same gasses in the same order count as equal
        /// even with different part numbers or makeup gas, while reordered gasses do not.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != typeof(CalBottle))
                return false;

            return this.ToCfgFormat().Equals(((CalBottle)obj).ToCfgFormat());
        }
        public override int GetHashCode()
        {
            return ToCfgFormat().GetHashCode();
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string customLabel;
            // A zero part number, including one left by a failed parse, shows the resCustom text;
            // partNumber 100 shows "100" followed by twelve spaces.
            if (partNumber == 0)
                customLabel = ResourceStrings.GetString("resCustom");
            else
                customLabel = partNumber.ToString();

            sb.Append(customLabel.PadRight(15, ' '));

            foreach (var cg in gasses)
            {
                sb.Append(cg.ToString());
                // The separator follows the last gas too, so the text ends in three spaces
                // whenever the bottle has gasses.
                sb.Append("   ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Only NB and AB endings are recognized, checked on the raw input before markers are
        /// stripped; anything else, including a bare B, gives resUnspecified.
        /// </summary>
        private void SetMakeupGas(string fromResource)
        {
            if (fromResource.EndsWith("NB")) makeUpGas = ResourceStrings.GetString("resNitrogenBalance");
            else if (fromResource.EndsWith("AB")) makeUpGas = ResourceStrings.GetString("resAirBalance");
            else makeUpGas = ResourceStrings.GetString("resUnspecified");
        }
        public int GetGasCount()
        {
            return gasses.Count;
        }
        /// <summary>
        /// Builds the config-file line: the resCustom text, then each gas's ToCfgFormat,
        /// comma-separated, with partNumber left out. One gas 50 PPM CO gives the resCustom text,
        /// ",50-", the localized PPM string and "-CO".
        /// </summary>
        public string ToCfgFormat()
        {
            StringBuilder bldr = new StringBuilder();
            bldr.Append(ResourceStrings.GetString("resCustom"));
            bldr.Append(",");
            foreach (CalGas gas in gasses)
            {
                bldr.Append(gas.ToCfgFormat());
                bldr.Append(",");
            }
            // Drops the final comma; with no gasses that is the comma after the label, leaving
            // only the resCustom text.
            bldr.Remove(bldr.Length - 1, 1);
            // An empty char array makes TrimEnd remove trailing white space.
            return bldr.ToString().TrimEnd(new char[] { });
        }

        public void AddGas(CalGas gas)
        {
            gasses.Add(gas);
        }

        public IEnumerator GetEnumerator()
        {
            return gasses.GetEnumerator();
        }
    }
    #endregion
}

namespace Elronex.Link.Elronex.Link.Access.Bottle
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This class was auto-generated by the StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CalBottleInitializer
    {

        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Stays null unless Culture is assigned; ResourceManager.GetString treats a null culture
        /// as the thread's current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CalBottleInitializer()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Elronex.Link.Elronex.Link.Access.Bottle.CalBottleInitializer", typeof(CalBottleInitializer).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each string property returns one resource entry, and GasMediator parses the value of
        /// every public string property of this class as a CalBottle, so adding or removing such a
        /// property changes the built-in bottle list; a missing entry yields null, which becomes an
        /// empty bottle.
        /// </summary>
        public static string _10048279_en
        {
            get
            {
                return ResourceManager.GetString("10048279-en", resourceCulture);
            }
        }

        public static string _10048280_en
        {
            get
            {
                return ResourceManager.GetString("10048280-en", resourceCulture);
            }
        }

        public static string _10048789_en
        {
            get
            {
                return ResourceManager.GetString("10048789-en", resourceCulture);
            }
        }

        public static string _10048790_en
        {
            get
            {
                return ResourceManager.GetString("10048790-en", resourceCulture);
            }
        }

        public static string _10048888_en
        {
            get
            {
                return ResourceManager.GetString("10048888-en", resourceCulture);
            }
        }

        public static string _10048981_en
        {
            get
            {
                return ResourceManager.GetString("10048981-en", resourceCulture);
            }
        }

        public static string _10049056_en
        {
            get
            {
                return ResourceManager.GetString("10049056-en", resourceCulture);
            }
        }

        public static string _10058022_en
        {
            get
            {
                return ResourceManager.GetString("10058022-en", resourceCulture);
            }
        }

        public static string _10058023_en
        {
            get
            {
                return ResourceManager.GetString("10058023-en", resourceCulture);
            }
        }

        public static string _10058036_en
        {
            get
            {
                return ResourceManager.GetString("10058036-en", resourceCulture);
            }
        }

        public static string _10058172_en
        {
            get
            {
                return ResourceManager.GetString("10058172-en", resourceCulture);
            }
        }

        public static string _10081604_en
        {
            get
            {
                return ResourceManager.GetString("10081604-en", resourceCulture);
            }
        }

        public static string _10081605_en
        {
            get
            {
                return ResourceManager.GetString("10081605-en", resourceCulture);
            }
        }

        public static string _711056_en
        {
            get
            {
                return ResourceManager.GetString("711056-en", resourceCulture);
            }
        }

        public static string _711058_en
        {
            get
            {
                return ResourceManager.GetString("711058-en", resourceCulture);
            }
        }

        public static string _711060_en
        {
            get
            {
                return ResourceManager.GetString("711060-en", resourceCulture);
            }
        }

        public static string _711062_en
        {
            get
            {
                return ResourceManager.GetString("711062-en", resourceCulture);
            }
        }

        public static string _711064_en
        {
            get
            {
                return ResourceManager.GetString("711064-en", resourceCulture);
            }
        }

        public static string _711066_en
        {
            get
            {
                return ResourceManager.GetString("711066-en", resourceCulture);
            }
        }

        public static string _711068_en
        {
            get
            {
                return ResourceManager.GetString("711068-en", resourceCulture);
            }
        }

        public static string _711070_en
        {
            get
            {
                return ResourceManager.GetString("711070-en", resourceCulture);
            }
        }

        public static string _711072_en
        {
            get
            {
                return ResourceManager.GetString("711072-en", resourceCulture);
            }
        }

        public static string _711074_en
        {
            get
            {
                return ResourceManager.GetString("711074-en", resourceCulture);
            }
        }

        public static string _711076_en
        {
            get
            {
                return ResourceManager.GetString("711076-en", resourceCulture);
            }
        }

        public static string _711078_en
        {
            get
            {
                return ResourceManager.GetString("711078-en", resourceCulture);
            }
        }

        public static string _711080_en
        {
            get
            {
                return ResourceManager.GetString("711080-en", resourceCulture);
            }
        }

        public static string _711082_en
        {
            get
            {
                return ResourceManager.GetString("711082-en", resourceCulture);
            }
        }

        public static string _711084_en
        {
            get
            {
                return ResourceManager.GetString("711084-en", resourceCulture);
            }
        }

        public static string _711086_en
        {
            get
            {
                return ResourceManager.GetString("711086-en", resourceCulture);
            }
        }

        public static string _711088_en
        {
            get
            {
                return ResourceManager.GetString("711088-en", resourceCulture);
            }
        }
    }
}
