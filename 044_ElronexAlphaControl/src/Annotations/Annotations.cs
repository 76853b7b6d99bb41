using System;

namespace Elronex.AlphaControl.Annotations
{
    /// <summary>
    /// ASP.NET MVC attribute that allows Intellisense completion for arguments of
    /// area controller action methods (<c>RedirectToAction</c>, <c>RenderAction</c>, etc.).
    /// </summary>
    /// <example><code>
    /// // Controller method:
    /// [ActionName("Foo")]
    /// public ActionResult Index() {...}
    ///
    /// // Razor view:
    /// @Html.BeginForm("Foo", "Bar", new {area="Today"}) // IDE knows that we are pointing to Index() method here
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcAreaAttribute : PathReferenceAttribute {
		/// <summary>
		/// Set only through the string constructor. The private setter keeps it fixed after that,
		/// and it stays null when the parameterless constructor is used.
		/// </summary>
		[UsedImplicitly]
        public string AnonymousProperty { get; private set; }

        /// <summary>
        /// Leaves AnonymousProperty null, so code that reads it must handle that case.
        /// </summary>
        [UsedImplicitly]
        public AspMvcAreaAttribute() {}
		/// <summary>
		/// The string is stored as passed, with no check, so null or empty values pass through
		/// unchanged.
		/// </summary>
		public AspMvcAreaAttribute(string anonymousProperty) {
		    AnonymousProperty = anonymousProperty;
        }
    }

    /// <summary>
    /// ASP.NET MVC attribute that allows Intellisense completion for arguments of
    /// controller name related methods (<c>RedirectToAction</c>, <c>RenderAction</c>, etc.)
    /// </summary>
    /// <example><code>
    /// // Controller method:
    /// [ActionName("Foo")]
    /// public ActionResult Index() {...}
    ///
    /// // Razor view:
    /// @Html.BeginForm("Index", "Bar") // IDE knows that we are pointing to BarController class here
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcControllerAttribute : Attribute {
        /// <summary>
        /// Unlike the area attribute, this derives from Attribute directly and may also be placed
        /// on methods.
        /// </summary>
        [UsedImplicitly]
        public string AnonymousProperty { get; private set; }

        /// <summary>
        /// Unlike the area attribute's parameterless constructor, this one carries no
        /// UsedImplicitly mark, and it leaves AnonymousProperty null.
        /// </summary>
        public AspMvcControllerAttribute() {}
        /// <summary>
        /// Same storage rule as the area attribute: the value is kept as passed and is never
        /// validated.
        /// </summary>
        public AspMvcControllerAttribute(string anonymousProperty) {
            AnonymousProperty = anonymousProperty;
        }
    }

    /// <summary>
    /// ASP.NET MVC attribute that allows Intellisense completion for arguments of
    /// Master page name related methods (<c>RenderPartial</c>, <c>RenderAction</c> - in layout view, etc.).
    /// </summary>
    /// <example><code>
    /// // Razor view:
    /// @Html.RenderAction("About", "HomeController")
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC Razor: indicates that method parameter is used to define strongly-typed model
    /// and will be further used to create Model property.
    /// </summary>
    /// <example><code>
    /// // Razor view:
    /// @Html.EditorFor(() =>MyModel) // EditorFor method call will mark 'MyModel' as Model strongly-typed property
    /// </code></example>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcModelTypeAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute that allows Intellisense completion for arguments of
    /// <c>RenderPartial</c> method.
    /// </summary>
    /// <example><code>
    /// // Controller method:
    /// [ActionName("Foo")]
    /// public ActionResult Index() {...}
    ///
    /// // Razor view:
    /// @Html.RenderPartial("MyPartial") // All views with "MyPartial" name will be highlighted by IDE
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute { }

    /// <summary>
    /// ASP.NET MVC attribute that suppresses warnings about primitive type return of views
    /// </summary>
    /// <example>
    /// Usually used at razor layouts
    /// </example>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute that allows use of <code>@Html.DisplayForModel("DisplayTemplate")</code>
    /// </summary>
    /// <example><code>
    /// // Controller method:
    /// [ActionName("Foo")]
    /// public ActionResult Index() {...}
    ///
    /// // Razor view:
    /// @Html.DisplayFor(model => "MyTemplate") // All views with "MyTemplate" name will be highlighted by IDE
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute that allows use of <code>@Html.EditorForModel("EditorTemplate")</code>
    /// </summary>
    /// <example><code>
    /// // Controller method:
    /// [ActionName("Foo")]
    /// public ActionResult Index() {...}
    ///
    /// // Razor view:
    /// @Html.EditorFor(model => "MyTemplate") // All views with "MyTemplate" name will be highlighted by IDE
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute that allows Intellisense completion for arguments of
    /// <c>RenderView</c>, <c>RenderPartial</c>, etc.
    /// </summary>
    /// <example><code>
    /// // Controller method:
    /// [ActionName("Foo")]
    /// public ActionResult Index() {...}
    ///
    /// // Razor view:
    /// @Html.RenderPartial("MyPartial") // All views with "MyPartial" name will be highlighted by IDE
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute { }

    /// <summary>
    /// ASP.NET MVC attribute that allows Intellisense completion for arguments of action selector properties.
    /// <example><code>
    /// // Controller method:
    /// [ActionName("Foo")]
    /// [AcceptVerbs("Post")] // IDE understands that parameter "Foo" can accept Post actions
    /// public ActionResult Index() {...}
    /// </code></example>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute that displays the section name in quick completion lists
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute { }
}
