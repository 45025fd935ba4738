/*
 * Lets a DataGrid column take its header and visibility from data bindings and build its cells
 * from templates. A binding set through HeaderBinding or VisibilityBinding is attached to an
 * internal dependency property on the column. That property's change callback copies each new
 * value into the inherited Header or Visibility. Cell content comes from loading CellTemplate or
 * CellEditingTemplate, and each of the two serves as the fallback for the other.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Models = Oferent.Models;
using Oferent.ViewModels;

namespace Oferent.Helpers
{
    public class DataGridBindableTemplateColumn : DataGridBoundColumn
    {
        /// <summary>
        /// Binding target for HeaderBinding; its callback forwards every new value to Header, so
        /// the header follows the bound source.
        /// </summary>
        internal static readonly DependencyProperty HeaderValueProperty
            = DependencyProperty.Register("HeaderValue", typeof (object), typeof (DataGridBindableTemplateColumn),
                new PropertyMetadata(null, OnHeaderValuePropertyChanged));

        /// <summary>
        /// Binding target for VisibilityBinding; it defaults to Visible, and its callback forwards
        /// each change to the column's Visibility.
        /// </summary>
        internal static readonly DependencyProperty VisibilityValueProperty
            = DependencyProperty.Register("VisibilityValue", typeof (Visibility),
                typeof (DataGridBindableTemplateColumn),
                new PropertyMetadata(Visibility.Visible, OnVisibilityPropertyPropertyChanged));

        private Binding _headerBinding;
        private DataTemplate _cellEditingTemplate;
        private DataTemplate _cellTemplate;
        private Binding _visibilityBinding;

        /// <summary>
        /// Static callbacks required by the metadata; they cast the sender and hand the values to
        /// the virtual instance handlers.
        /// </summary>
        private static void OnVisibilityPropertyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs
            e)
        {
            var column = d as DataGridBindableTemplateColumn;
            if (column != null) column.OnVisibilityPropertyChanged((Visibility) e.OldValue, (Visibility) e.NewValue);
        }


        private static void OnHeaderValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var column = d as DataGridBindableTemplateColumn;
            if (column != null) column.OnHeaderValueChanged(e.OldValue, e.NewValue);
        }

        public Binding HeaderBinding
        {
            get { return _headerBinding; }
            set
            {
                // Only a non-null binding is attached, and only when it differs from the stored
                // one.
                if (_headerBinding != value)
                {
                    _headerBinding = value;

                    if (_headerBinding != null)
                    {
                        // With these switched off, exceptions during source updates are not turned
                        // into validation errors and raise no Validation.Error events.
                        _headerBinding.ValidatesOnExceptions = false;
                        _headerBinding.NotifyOnValidationError = false;

                        BindingOperations.SetBinding(this, HeaderValueProperty, _headerBinding);
                    }
                }
            }
        }

        public Binding VisibilityBinding
        {
            get { return _visibilityBinding; }
            set
            {
                if (_visibilityBinding != value)
                {
                    _visibilityBinding = value;

                    if (_visibilityBinding != null)
                    {
                        _visibilityBinding.ValidatesOnExceptions = false;
                        _visibilityBinding.NotifyOnValidationError = false;

                        BindingOperations.SetBinding(this, VisibilityValueProperty, _visibilityBinding);
                    }
                }
            }
        }

        /// <summary>
        /// Plain properties with no change notification, so a new template is read only when cells
        /// are generated afterwards.
        /// </summary>
        public DataTemplate CellEditingTemplate
        {
            get { return _cellEditingTemplate; }
            set
            {
                if (_cellEditingTemplate != value)
                {
                    _cellEditingTemplate = value;
                }
            }
        }

        public DataTemplate CellTemplate
        {
            get { return _cellTemplate; }
            set
            {
                if (_cellTemplate != value)
                {
                    _cellTemplate = value;
                }
            }
        }

        protected override void CancelCellEdit(FrameworkElement editingElement, object uneditedValue)
        {
            base.CancelCellEdit(editingElement, uneditedValue);
        }

        /// <summary>
        /// Prefers CellEditingTemplate and falls back to CellTemplate. Each call loads a fresh
        /// element tree, and a root that is not a FrameworkElement yields null.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            if (CellEditingTemplate != null) return CellEditingTemplate.LoadContent() as FrameworkElement;
            if (CellTemplate != null) return CellTemplate.LoadContent() as FrameworkElement;
            // In the designer a missing template gives an empty cell; at run time it throws.
            if (DesignerProperties.GetIsInDesignMode(this))
                return null;
            throw new Exception(string.Format("Missing template for type '{0}'", typeof (DataGridBindableTemplateColumn)));
        }

        /// <summary>
        /// Same as GenerateEditingElement with the order reversed: the display template comes first
        /// and the editing template is the fallback.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            if (CellTemplate != null) return CellTemplate.LoadContent() as FrameworkElement;
            if (CellEditingTemplate != null) return CellEditingTemplate.LoadContent() as FrameworkElement;
            if (DesignerProperties.GetIsInDesignMode(this))
                return null;
            throw new Exception(string.Format("Missing template for type '{0}'", typeof (DataGridBindableTemplateColumn)));
        }

        /// <summary>
        /// Returns null, which the DataGrid later passes to CancelCellEdit as uneditedValue.
        /// </summary>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            return null;
        }

        /// <summary>
        /// Subclasses may override this to change how the bound value becomes the header.
        /// </summary>
        protected virtual void OnHeaderValueChanged(object oldValue, object newValue)
        {
            Header = newValue;
        }

        protected virtual void OnVisibilityPropertyChanged(Visibility oldValue, Visibility newValue)
        {
            Visibility = newValue;
        }
    }
}
