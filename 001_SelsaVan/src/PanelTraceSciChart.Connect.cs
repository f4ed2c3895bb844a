using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.Annotations;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;

namespace SelsaVan
{
    public partial class PanelTraceSciChart : UserControl, IPanel, System.Windows.Markup.IComponentConnector
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.xc = ((SelsaVan.PanelTraceSciChart)(target));
                    return;
                case 2:
                    this.Layout = ((System.Windows.Controls.Grid)(target));
                    return;
                case 3:
                    this.LayOutPlot = ((System.Windows.Controls.Grid)(target));
                    return;
                case 4:
                    this.s11 = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 5:
                    this.PlotCh1 = ((Abt.Controls.SciChart.Visuals.SciChartSurface)(target));
                    
                    #line 90 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh1.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(this.PlotCh1_PreviewMouseMove);
                    
                    #line default
                    #line hidden
                    
                    #line 90 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh1.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PlotCh1_PreviewMouseLeftButtonDown);
                    
                    #line default
                    #line hidden
                    
                    #line 90 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh1.PreviewMouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PlotCh1_PreviewMouseRightButtonDown);
                    
                    #line default
                    #line hidden
                    
                    #line 91 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh1.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.PlotChx_MouseDoubleClick);
                    
                    #line default
                    #line hidden
                    return;
                case 6:
                    this.scatterSeries1 = ((Abt.Controls.SciChart.Visuals.RenderableSeries.XyScatterRenderableSeries)(target));
                    return;
                case 7:
                    this.Roll0 = ((Abt.Controls.SciChart.ChartModifiers.RolloverModifier)(target));
                    return;
                case 8:
                    this.Cur0 = ((Abt.Controls.SciChart.ChartModifiers.CursorModifier)(target));
                    return;
                case 9:
                    this.legendModifier = ((Abt.Controls.SciChart.ChartModifiers.LegendModifier)(target));
                    return;
                case 10:
                    this.ZoomExt = ((Abt.Controls.SciChart.ChartModifiers.ZoomExtentsModifier)(target));
                    return;
                case 11:
                    this.sliceModifier0 = ((Abt.Controls.SciChart.ChartModifiers.VerticalSliceModifier)(target));
                    return;
                case 12:
                    
                    #line 118 "..\..\PanelTraceSciChart.xaml"
                    ((Abt.Controls.SciChart.Visuals.Annotations.VerticalLineAnnotation)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.VerticalLineAnnotation_MouseLeftButtonUp_0);
                    
                    #line default
                    #line hidden
                    return;
                case 13:
                    
                    #line 121 "..\..\PanelTraceSciChart.xaml"
                    ((Abt.Controls.SciChart.Visuals.Annotations.VerticalLineAnnotation)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.VerticalLineAnnotation_MouseLeftButtonUp_0);
                    
                    #line default
                    #line hidden
                    return;
                case 14:
                    this.PlotCh2 = ((Abt.Controls.SciChart.Visuals.SciChartSurface)(target));
                    
                    #line 132 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh2.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(this.PlotCh2_PreviewMouseMove);
                    
                    #line default
                    #line hidden
                    
                    #line 132 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh2.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PlotCh2_PreviewMouseLeftButtonDown);
                    
                    #line default
                    #line hidden
                    
                    #line 132 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh2.PreviewMouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PlotCh2_PreviewMouseRightButtonDown);
                    
                    #line default
                    #line hidden
                    
                    #line 133 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh2.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.PlotChx_MouseDoubleClick);
                    
                    #line default
                    #line hidden
                    return;
                case 15:
                    this.scatterSeries2 = ((Abt.Controls.SciChart.Visuals.RenderableSeries.XyScatterRenderableSeries)(target));
                    return;
                case 16:
                    this.Roll1 = ((Abt.Controls.SciChart.ChartModifiers.RolloverModifier)(target));
                    return;
                case 17:
                    this.Cur1 = ((Abt.Controls.SciChart.ChartModifiers.CursorModifier)(target));
                    return;
                case 18:
                    this.ZoomExt1 = ((Abt.Controls.SciChart.ChartModifiers.ZoomExtentsModifier)(target));
                    return;
                case 19:
                    this.sliceModifier1 = ((Abt.Controls.SciChart.ChartModifiers.VerticalSliceModifier)(target));
                    return;
                case 20:
                    
                    #line 160 "..\..\PanelTraceSciChart.xaml"
                    ((Abt.Controls.SciChart.Visuals.Annotations.VerticalLineAnnotation)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.VerticalLineAnnotation_MouseLeftButtonUp_1);
                    
                    #line default
                    #line hidden
                    return;
                case 21:
                    
                    #line 163 "..\..\PanelTraceSciChart.xaml"
                    ((Abt.Controls.SciChart.Visuals.Annotations.VerticalLineAnnotation)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.VerticalLineAnnotation_MouseLeftButtonUp_1);
                    
                    #line default
                    #line hidden
                    return;
                case 22:
                    this.s22 = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 23:
                    this.PlotCh3 = ((Abt.Controls.SciChart.Visuals.SciChartSurface)(target));
                    
                    #line 174 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh3.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(this.PlotCh3_PreviewMouseMove);
                    
                    #line default
                    #line hidden
                    
                    #line 174 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh3.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PlotCh3_PreviewMouseLeftButtonDown);
                    
                    #line default
                    #line hidden
                    
                    #line 174 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh3.PreviewMouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PlotCh3_PreviewMouseRightButtonDown);
                    
                    #line default
                    #line hidden
                    
                    #line 175 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh3.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.PlotChx_MouseDoubleClick);
                    
                    #line default
                    #line hidden
                    return;
                case 24:
                    this.scatterSeries3 = ((Abt.Controls.SciChart.Visuals.RenderableSeries.XyScatterRenderableSeries)(target));
                    return;
                case 25:
                    this.Roll2 = ((Abt.Controls.SciChart.ChartModifiers.RolloverModifier)(target));
                    return;
                case 26:
                    this.Cur2 = ((Abt.Controls.SciChart.ChartModifiers.CursorModifier)(target));
                    return;
                case 27:
                    this.ZoomExt3 = ((Abt.Controls.SciChart.ChartModifiers.ZoomExtentsModifier)(target));
                    return;
                case 28:
                    this.sliceModifier2 = ((Abt.Controls.SciChart.ChartModifiers.VerticalSliceModifier)(target));
                    return;
                case 29:
                    
                    #line 202 "..\..\PanelTraceSciChart.xaml"
                    ((Abt.Controls.SciChart.Visuals.Annotations.VerticalLineAnnotation)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.VerticalLineAnnotation_MouseLeftButtonUp_2);
                    
                    #line default
                    #line hidden
                    return;
                case 30:
                    
                    #line 205 "..\..\PanelTraceSciChart.xaml"
                    ((Abt.Controls.SciChart.Visuals.Annotations.VerticalLineAnnotation)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.VerticalLineAnnotation_MouseLeftButtonUp_2);
                    
                    #line default
                    #line hidden
                    return;
                case 31:
                    this.PlotCh4 = ((Abt.Controls.SciChart.Visuals.SciChartSurface)(target));
                    
                    #line 216 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh4.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(this.PlotCh4_PreviewMouseMove);
                    
                    #line default
                    #line hidden
                    
                    #line 216 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh4.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PlotCh4_PreviewMouseLeftButtonDown);
                    
                    #line default
                    #line hidden
                    
                    #line 216 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh4.PreviewMouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PlotCh4_PreviewMouseRightButtonDown);
                    
                    #line default
                    #line hidden
                    
                    #line 217 "..\..\PanelTraceSciChart.xaml"
                    this.PlotCh4.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.PlotChx_MouseDoubleClick);
                    
                    #line default
                    #line hidden
                    return;
                case 32:
                    this.scatterSeries4 = ((Abt.Controls.SciChart.Visuals.RenderableSeries.XyScatterRenderableSeries)(target));
                    return;
                case 33:
                    this.Roll3 = ((Abt.Controls.SciChart.ChartModifiers.RolloverModifier)(target));
                    return;
                case 34:
                    this.Cur3 = ((Abt.Controls.SciChart.ChartModifiers.CursorModifier)(target));
                    return;
                case 35:
                    this.legendModifier4 = ((Abt.Controls.SciChart.ChartModifiers.LegendModifier)(target));
                    return;
                case 36:
                    this.sliceModifier3 = ((Abt.Controls.SciChart.ChartModifiers.VerticalSliceModifier)(target));
                    return;
                case 37:
                    
                    #line 246 "..\..\PanelTraceSciChart.xaml"
                    ((Abt.Controls.SciChart.Visuals.Annotations.VerticalLineAnnotation)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.VerticalLineAnnotation_MouseLeftButtonUp_3);
                    
                    #line default
                    #line hidden
                    return;
                case 38:
                    
                    #line 249 "..\..\PanelTraceSciChart.xaml"
                    ((Abt.Controls.SciChart.Visuals.Annotations.VerticalLineAnnotation)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.VerticalLineAnnotation_MouseLeftButtonUp_3);
                    
                    #line default
                    #line hidden
                    return;
                case 39:
                    this.s33 = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 40:
                    this.PlotMulti = ((Abt.Controls.SciChart.Visuals.SciChartSurface)(target));
                    
                    #line 258 "..\..\PanelTraceSciChart.xaml"
                    this.PlotMulti.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(this.PlotMulti_PreviewMouseMove);
                    
                    #line default
                    #line hidden
                    
                    #line 258 "..\..\PanelTraceSciChart.xaml"
                    this.PlotMulti.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PlotMulti_PreviewMouseLeftButtonDown);
                    
                    #line default
                    #line hidden
                    
                    #line 258 "..\..\PanelTraceSciChart.xaml"
                    this.PlotMulti.PreviewMouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PlotMulti_PreviewMouseRightButtonDown);
                    
                    #line default
                    #line hidden
                    
                    #line 259 "..\..\PanelTraceSciChart.xaml"
                    this.PlotMulti.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.PlotChx_MouseDoubleClick);
                    
                    #line default
                    #line hidden
                    return;
                case 41:
                    this.mulScatter1 = ((Abt.Controls.SciChart.Visuals.RenderableSeries.XyScatterRenderableSeries)(target));
                    return;
                case 42:
                    this.mulScatter2 = ((Abt.Controls.SciChart.Visuals.RenderableSeries.XyScatterRenderableSeries)(target));
                    return;
                case 43:
                    this.mulScatter3 = ((Abt.Controls.SciChart.Visuals.RenderableSeries.XyScatterRenderableSeries)(target));
                    return;
                case 44:
                    this.mulScatter4 = ((Abt.Controls.SciChart.Visuals.RenderableSeries.XyScatterRenderableSeries)(target));
                    return;
                case 45:
                    this.ModGrpMulti = ((Abt.Controls.SciChart.ChartModifiers.ModifierGroup)(target));
                    return;
                case 46:
                    this.rolloverModifier = ((Abt.Controls.SciChart.ChartModifiers.RolloverModifier)(target));
                    return;
                case 47:
                    this.CurMulti = ((Abt.Controls.SciChart.ChartModifiers.CursorModifier)(target));
                    return;
                case 48:
                    this.ZoomExt4 = ((Abt.Controls.SciChart.ChartModifiers.ZoomExtentsModifier)(target));
                    return;
                case 49:
                    this.sliceModifierMulti = ((Abt.Controls.SciChart.ChartModifiers.VerticalSliceModifier)(target));
                    return;
                case 50:
                    
                    #line 287 "..\..\PanelTraceSciChart.xaml"
                    ((Abt.Controls.SciChart.Visuals.Annotations.VerticalLineAnnotation)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.VerticalLineAnnotation_MouseLeftButtonUp_Multi);
                    
                    #line default
                    #line hidden
                    return;
                case 51:
                    
                    #line 290 "..\..\PanelTraceSciChart.xaml"
                    ((Abt.Controls.SciChart.Visuals.Annotations.VerticalLineAnnotation)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.VerticalLineAnnotation_MouseLeftButtonUp_Multi);
                    
                    #line default
                    #line hidden
                    return;
                case 52:
                    this.lbStatus = ((System.Windows.Controls.Label)(target));
                    return;
                case 53:
                    this.TrigStatus = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 54:
                    this.progressBar1 = ((System.Windows.Controls.ProgressBar)(target));
                    return;
                case 55:
                    this.stpFilePath = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 56:
                    this.txtFilePath = ((System.Windows.Controls.Label)(target));
                    return;
                case 57:
                    this.btStart = ((System.Windows.Controls.Button)(target));
                    
                    #line 307 "..\..\PanelTraceSciChart.xaml"
                    this.btStart.Click += new System.Windows.RoutedEventHandler(this.btStart_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 58:
                    this.btStop = ((System.Windows.Controls.Button)(target));
                    
                    #line 308 "..\..\PanelTraceSciChart.xaml"
                    this.btStop.Click += new System.Windows.RoutedEventHandler(this.btStop_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 59:
                    this.tbZoom = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    
                    #line 309 "..\..\PanelTraceSciChart.xaml"
                    this.tbZoom.Checked += new System.Windows.RoutedEventHandler(this.tbZoom_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 309 "..\..\PanelTraceSciChart.xaml"
                    this.tbZoom.Unchecked += new System.Windows.RoutedEventHandler(this.tbZoom_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 60:
                    this.tbPan = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    
                    #line 310 "..\..\PanelTraceSciChart.xaml"
                    this.tbPan.Checked += new System.Windows.RoutedEventHandler(this.tbPan_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 310 "..\..\PanelTraceSciChart.xaml"
                    this.tbPan.Unchecked += new System.Windows.RoutedEventHandler(this.tbPan_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 61:
                    this.btSaveImge = ((System.Windows.Controls.Button)(target));
                    
                    #line 311 "..\..\PanelTraceSciChart.xaml"
                    this.btSaveImge.Click += new System.Windows.RoutedEventHandler(this.btSaveImge_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 62:
                    this.btSave = ((System.Windows.Controls.Button)(target));
                    
                    #line 312 "..\..\PanelTraceSciChart.xaml"
                    this.btSave.Click += new System.Windows.RoutedEventHandler(this.btSave_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 63:
                    this.btOpen = ((System.Windows.Controls.Button)(target));
                    
                    #line 313 "..\..\PanelTraceSciChart.xaml"
                    this.btOpen.Click += new System.Windows.RoutedEventHandler(this.btOpen_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 64:
                    this.btOpenGainWindow = ((System.Windows.Controls.Button)(target));
                    
                    #line 314 "..\..\PanelTraceSciChart.xaml"
                    this.btOpenGainWindow.Click += new System.Windows.RoutedEventHandler(this.btOpenGainWindow_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 65:
                    this.btGraphMergeAll = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    
                    #line 315 "..\..\PanelTraceSciChart.xaml"
                    this.btGraphMergeAll.Checked += new System.Windows.RoutedEventHandler(this.btGraphMergeAll_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 315 "..\..\PanelTraceSciChart.xaml"
                    this.btGraphMergeAll.Unchecked += new System.Windows.RoutedEventHandler(this.btGraphMergeAll_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 66:
                    this.cbCursor = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 316 "..\..\PanelTraceSciChart.xaml"
                    this.cbCursor.Checked += new System.Windows.RoutedEventHandler(this.cbCursor_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 316 "..\..\PanelTraceSciChart.xaml"
                    this.cbCursor.Unchecked += new System.Windows.RoutedEventHandler(this.cbCursor_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 67:
                    this.cbConfigSelect = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 317 "..\..\PanelTraceSciChart.xaml"
                    this.cbConfigSelect.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbConfig_SelectionChanged);
                    
                    #line default
                    #line hidden
                    
                    #line 317 "..\..\PanelTraceSciChart.xaml"
                    this.cbConfigSelect.DropDownClosed += new System.EventHandler(this.cbConfigSelect_DropDownClosed);
                    
                    #line default
                    #line hidden
                    return;
                case 68:
                    this.btnConfigSave = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    
                    #line 318 "..\..\PanelTraceSciChart.xaml"
                    this.btnConfigSave.Click += new System.Windows.RoutedEventHandler(this.btConfigSave_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 69:
                    this.tabControl1 = ((System.Windows.Controls.TabControl)(target));
                    
                    #line 320 "..\..\PanelTraceSciChart.xaml"
                    this.tabControl1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.tabControl1_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 70:
                    this.gpBox1 = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 71:
                    this.ckShow1 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 322 "..\..\PanelTraceSciChart.xaml"
                    this.ckShow1.Checked += new System.Windows.RoutedEventHandler(this.ckShow1_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 322 "..\..\PanelTraceSciChart.xaml"
                    this.ckShow1.Unchecked += new System.Windows.RoutedEventHandler(this.ckShow1_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 72:
                    this.cbxCol1 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 324 "..\..\PanelTraceSciChart.xaml"
                    this.cbxCol1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxCol1_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 73:
                    this.cbxChan1 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 326 "..\..\PanelTraceSciChart.xaml"
                    this.cbxChan1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxChan1_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 74:
                    this.ckAutoPlot1 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 328 "..\..\PanelTraceSciChart.xaml"
                    this.ckAutoPlot1.Checked += new System.Windows.RoutedEventHandler(this.ckAutoPlot1_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 328 "..\..\PanelTraceSciChart.xaml"
                    this.ckAutoPlot1.Unchecked += new System.Windows.RoutedEventHandler(this.ckAutoPlot1_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 75:
                    this.txtRangeYmin1 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 76:
                    this.txtRangeYmax1 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 77:
                    this.cbxCiA402Mon1 = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 78:
                    this.btOK1 = ((System.Windows.Controls.Button)(target));
                    
                    #line 336 "..\..\PanelTraceSciChart.xaml"
                    this.btOK1.Click += new System.Windows.RoutedEventHandler(this.btOK1_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 79:
                    this.cbxChartType1 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 339 "..\..\PanelTraceSciChart.xaml"
                    this.cbxChartType1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxChartType1_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 80:
                    this.ckShow2 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 345 "..\..\PanelTraceSciChart.xaml"
                    this.ckShow2.Checked += new System.Windows.RoutedEventHandler(this.ckShow2_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 345 "..\..\PanelTraceSciChart.xaml"
                    this.ckShow2.Unchecked += new System.Windows.RoutedEventHandler(this.ckShow2_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 81:
                    this.cbxCol2 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 347 "..\..\PanelTraceSciChart.xaml"
                    this.cbxCol2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxCol2_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 82:
                    this.cbxChan2 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 349 "..\..\PanelTraceSciChart.xaml"
                    this.cbxChan2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxChan2_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 83:
                    this.ckAutoPlot2 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 351 "..\..\PanelTraceSciChart.xaml"
                    this.ckAutoPlot2.Checked += new System.Windows.RoutedEventHandler(this.ckAutoPlot2_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 351 "..\..\PanelTraceSciChart.xaml"
                    this.ckAutoPlot2.Unchecked += new System.Windows.RoutedEventHandler(this.ckAutoPlot2_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 84:
                    this.txtRangeYmin2 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 85:
                    this.txtRangeYmax2 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 86:
                    this.cbxCiA402Mon2 = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 87:
                    this.btOK2 = ((System.Windows.Controls.Button)(target));
                    
                    #line 359 "..\..\PanelTraceSciChart.xaml"
                    this.btOK2.Click += new System.Windows.RoutedEventHandler(this.btOK2_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 88:
                    this.cbxChartType2 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 362 "..\..\PanelTraceSciChart.xaml"
                    this.cbxChartType2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxChartType2_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 89:
                    this.ckShow3 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 368 "..\..\PanelTraceSciChart.xaml"
                    this.ckShow3.Checked += new System.Windows.RoutedEventHandler(this.ckShow3_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 368 "..\..\PanelTraceSciChart.xaml"
                    this.ckShow3.Unchecked += new System.Windows.RoutedEventHandler(this.ckShow3_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 90:
                    this.cbxCol3 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 370 "..\..\PanelTraceSciChart.xaml"
                    this.cbxCol3.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxCol3_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 91:
                    this.cbxChan3 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 372 "..\..\PanelTraceSciChart.xaml"
                    this.cbxChan3.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxChan3_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 92:
                    this.ckAutoPlot3 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 374 "..\..\PanelTraceSciChart.xaml"
                    this.ckAutoPlot3.Checked += new System.Windows.RoutedEventHandler(this.ckAutoPlot3_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 374 "..\..\PanelTraceSciChart.xaml"
                    this.ckAutoPlot3.Unchecked += new System.Windows.RoutedEventHandler(this.ckAutoPlot3_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 93:
                    this.txtRangeYmin3 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 94:
                    this.txtRangeYmax3 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 95:
                    this.cbxCiA402Mon3 = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 96:
                    this.btOK3 = ((System.Windows.Controls.Button)(target));
                    
                    #line 382 "..\..\PanelTraceSciChart.xaml"
                    this.btOK3.Click += new System.Windows.RoutedEventHandler(this.btOK3_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 97:
                    this.cbxChartType3 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 385 "..\..\PanelTraceSciChart.xaml"
                    this.cbxChartType3.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxChartType3_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 98:
                    this.ckShow4 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 391 "..\..\PanelTraceSciChart.xaml"
                    this.ckShow4.Checked += new System.Windows.RoutedEventHandler(this.ckShow4_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 391 "..\..\PanelTraceSciChart.xaml"
                    this.ckShow4.Unchecked += new System.Windows.RoutedEventHandler(this.ckShow4_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 99:
                    this.cbxCol4 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 393 "..\..\PanelTraceSciChart.xaml"
                    this.cbxCol4.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxCol4_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 100:
                    this.cbxChan4 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 395 "..\..\PanelTraceSciChart.xaml"
                    this.cbxChan4.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxChan4_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 101:
                    this.ckAutoPlot4 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 397 "..\..\PanelTraceSciChart.xaml"
                    this.ckAutoPlot4.Checked += new System.Windows.RoutedEventHandler(this.ckAutoPlot4_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 397 "..\..\PanelTraceSciChart.xaml"
                    this.ckAutoPlot4.Unchecked += new System.Windows.RoutedEventHandler(this.ckAutoPlot4_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 102:
                    this.txtRangeYmin4 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 103:
                    this.txtRangeYmax4 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 104:
                    this.cbxCiA402Mon4 = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 105:
                    this.btOK4 = ((System.Windows.Controls.Button)(target));
                    
                    #line 405 "..\..\PanelTraceSciChart.xaml"
                    this.btOK4.Click += new System.Windows.RoutedEventHandler(this.btOK4_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 106:
                    this.cbxChartType4 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 408 "..\..\PanelTraceSciChart.xaml"
                    this.cbxChartType4.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxChartType4_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 107:
                    this.gpBox4 = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 108:
                    this.cbxSelectTrigCont = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 413 "..\..\PanelTraceSciChart.xaml"
                    this.cbxSelectTrigCont.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxSelectTrigCont_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 109:
                    this.cbxSamplingTime = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 415 "..\..\PanelTraceSciChart.xaml"
                    this.cbxSamplingTime.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxSamplingTime_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 110:
                    this.txtRangeX1 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 111:
                    this.btDecDeltaXPlot = ((System.Windows.Controls.Button)(target));
                    
                    #line 420 "..\..\PanelTraceSciChart.xaml"
                    this.btDecDeltaXPlot.Click += new System.Windows.RoutedEventHandler(this.btDecDeltaXPlot_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 112:
                    this.btIncrDeltaXPlot = ((System.Windows.Controls.Button)(target));
                    
                    #line 423 "..\..\PanelTraceSciChart.xaml"
                    this.btIncrDeltaXPlot.Click += new System.Windows.RoutedEventHandler(this.btIncrDeltaXPlot_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 113:
                    this.txtTimeSpanX1 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 114:
                    this.gpBox2 = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 115:
                    this.cbxTriggerSource = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 427 "..\..\PanelTraceSciChart.xaml"
                    this.cbxTriggerSource.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxTriggerSource_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 116:
                    this.txTriggerLevel = ((DriveCM.CoolTextBox)(target));
                    return;
                case 117:
                    this.cbxTriggerEdge = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 431 "..\..\PanelTraceSciChart.xaml"
                    this.cbxTriggerEdge.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxTriggerEdge_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 118:
                    this.txtSetPositionTrigger = ((DriveCM.CoolTextBox)(target));
                    return;
                case 119:
                    this.rbSingleTrigger = ((System.Windows.Controls.RadioButton)(target));
                    
                    #line 435 "..\..\PanelTraceSciChart.xaml"
                    this.rbSingleTrigger.Checked += new System.Windows.RoutedEventHandler(this.rbSingleTrigger_Checked);
                    
                    #line default
                    #line hidden
                    return;
                case 120:
                    this.rbAutoTrigger = ((System.Windows.Controls.RadioButton)(target));
                    
                    #line 436 "..\..\PanelTraceSciChart.xaml"
                    this.rbAutoTrigger.Checked += new System.Windows.RoutedEventHandler(this.rbAutoTrigger_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 436 "..\..\PanelTraceSciChart.xaml"
                    this.rbAutoTrigger.Unchecked += new System.Windows.RoutedEventHandler(this.rbAutoTrigger_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 121:
                    this.chKFFT = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 439 "..\..\PanelTraceSciChart.xaml"
                    this.chKFFT.Checked += new System.Windows.RoutedEventHandler(this.chKFFT_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 439 "..\..\PanelTraceSciChart.xaml"
                    this.chKFFT.Unchecked += new System.Windows.RoutedEventHandler(this.chKFFT_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 122:
                    this.txtLowFreqLimit = ((DriveCM.CoolTextBox)(target));
                    return;
                case 123:
                    this.stpAccumTrig = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 124:
                    this.lstAccumTrig = ((System.Windows.Controls.ListView)(target));
                    
                    #line 444 "..\..\PanelTraceSciChart.xaml"
                    this.lstAccumTrig.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.lstAccumTrig_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 125:
                    this.chCompare = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 445 "..\..\PanelTraceSciChart.xaml"
                    this.chCompare.Checked += new System.Windows.RoutedEventHandler(this.chCompare_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 445 "..\..\PanelTraceSciChart.xaml"
                    this.chCompare.Unchecked += new System.Windows.RoutedEventHandler(this.chCompare_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 126:
                    this.txtBaseChartNo = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 127:
                    this.txtCompareChartNo = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 128:
                    this.tbItemMeasurement = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 129:
                    this.ch1_x1 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 130:
                    this.ch1_y1 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 131:
                    this.ch1_x2 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 132:
                    this.ch1_y2 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 133:
                    this.ch1_dx = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 134:
                    this.ch1_dy = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 135:
                    this.ch1_freq = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 136:
                    this.ch2_x1 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 137:
                    this.ch2_y1 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 138:
                    this.ch2_x2 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 139:
                    this.ch2_y2 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 140:
                    this.ch2_dx = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 141:
                    this.ch2_dy = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 142:
                    this.ch2_freq = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 143:
                    this.ch3_x1 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 144:
                    this.ch3_y1 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 145:
                    this.ch3_x2 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 146:
                    this.ch3_y2 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 147:
                    this.ch3_dx = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 148:
                    this.ch3_dy = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 149:
                    this.ch3_freq = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 150:
                    this.ch4_x1 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 151:
                    this.ch4_y1 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 152:
                    this.ch4_x2 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 153:
                    this.ch4_y2 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 154:
                    this.ch4_dx = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 155:
                    this.ch4_dy = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 156:
                    this.ch4_freq = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 157:
                    this.tbItemAlarmTrace = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 158:
                    this.gpBox3 = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 159:
                    this.cbxSamplingTime1 = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 160:
                    this.btLoad = ((System.Windows.Controls.Button)(target));
                    return;
                case 161:
                    this.btApply = ((System.Windows.Controls.Button)(target));
                    
                    #line 514 "..\..\PanelTraceSciChart.xaml"
                    this.btApply.Click += new System.Windows.RoutedEventHandler(this.btApply_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 162:
                    this.txtSetPositionTrigger1 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 163:
                    this.txtHistoryNum = ((DriveCM.CoolTextBox)(target));
                    return;
                case 164:
                    this.progressBar2 = ((System.Windows.Controls.ProgressBar)(target));
                    return;
                case 165:
                    this.btGetData = ((System.Windows.Controls.Button)(target));
                    
                    #line 520 "..\..\PanelTraceSciChart.xaml"
                    this.btGetData.Click += new System.Windows.RoutedEventHandler(this.btGetData_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 166:
                    this.tbItemFRF = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 167:
                    this.gpBoxFRF = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 168:
                    this.cbxFunctionSelect = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 524 "..\..\PanelTraceSciChart.xaml"
                    this.cbxFunctionSelect.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxFunctionSelect_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 169:
                    this.btSVON = ((System.Windows.Controls.Button)(target));
                    
                    #line 526 "..\..\PanelTraceSciChart.xaml"
                    this.btSVON.Click += new System.Windows.RoutedEventHandler(this.btSVON_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 170:
                    this.btSVOFF = ((System.Windows.Controls.Button)(target));
                    
                    #line 527 "..\..\PanelTraceSciChart.xaml"
                    this.btSVOFF.Click += new System.Windows.RoutedEventHandler(this.btSVOFF_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 171:
                    this.cbxSamplingTime2 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 530 "..\..\PanelTraceSciChart.xaml"
                    this.cbxSamplingTime2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxSamplingTime2_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 172:
                    this.tbExcitationTime = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 173:
                    this.txtSweepCurr = ((DriveCM.CoolTextBox)(target));
                    return;
                case 174:
                    this.tbMaxFreq = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 175:
                    this.progressBar3 = ((System.Windows.Controls.ProgressBar)(target));
                    return;
                case 176:
                    this.chKFRF = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 535 "..\..\PanelTraceSciChart.xaml"
                    this.chKFRF.Checked += new System.Windows.RoutedEventHandler(this.chKFRF_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 535 "..\..\PanelTraceSciChart.xaml"
                    this.chKFRF.Unchecked += new System.Windows.RoutedEventHandler(this.chKFRF_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 177:
                    this.chKWindowing = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 536 "..\..\PanelTraceSciChart.xaml"
                    this.chKWindowing.Checked += new System.Windows.RoutedEventHandler(this.chKWindowing_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 536 "..\..\PanelTraceSciChart.xaml"
                    this.chKWindowing.Unchecked += new System.Windows.RoutedEventHandler(this.chKWindowing_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 178:
                    this.tbItemPEM = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 179:
                    this.ckPEMShow1 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 545 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMShow1.Checked += new System.Windows.RoutedEventHandler(this.ckShow1_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 545 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMShow1.Unchecked += new System.Windows.RoutedEventHandler(this.ckShow1_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 180:
                    this.cbxPEMCol1 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 547 "..\..\PanelTraceSciChart.xaml"
                    this.cbxPEMCol1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxCol1_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 181:
                    this.cbxPEMChan1 = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 182:
                    this.ckPEMAutoPlot1 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 550 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMAutoPlot1.Checked += new System.Windows.RoutedEventHandler(this.ckAutoPlot1_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 550 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMAutoPlot1.Unchecked += new System.Windows.RoutedEventHandler(this.ckAutoPlot1_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 183:
                    this.txtPEMRangeYmin1 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 184:
                    this.txtPEMRangeYmax1 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 185:
                    this.ckPEMShow2 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 557 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMShow2.Checked += new System.Windows.RoutedEventHandler(this.ckShow2_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 557 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMShow2.Unchecked += new System.Windows.RoutedEventHandler(this.ckShow2_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 186:
                    this.cbxPEMCol2 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 559 "..\..\PanelTraceSciChart.xaml"
                    this.cbxPEMCol2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxCol2_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 187:
                    this.cbxPEMChan2 = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 188:
                    this.ckPEMAutoPlot2 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 562 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMAutoPlot2.Checked += new System.Windows.RoutedEventHandler(this.ckAutoPlot2_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 562 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMAutoPlot2.Unchecked += new System.Windows.RoutedEventHandler(this.ckAutoPlot2_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 189:
                    this.txtPEMRangeYmin2 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 190:
                    this.txtPEMRangeYmax2 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 191:
                    this.ckPEMShow3 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 569 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMShow3.Checked += new System.Windows.RoutedEventHandler(this.ckShow3_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 569 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMShow3.Unchecked += new System.Windows.RoutedEventHandler(this.ckShow3_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 192:
                    this.cbxPEMCol3 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 571 "..\..\PanelTraceSciChart.xaml"
                    this.cbxPEMCol3.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxCol3_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 193:
                    this.cbxPEMChan3 = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 194:
                    this.ckPEMAutoPlot3 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 574 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMAutoPlot3.Checked += new System.Windows.RoutedEventHandler(this.ckAutoPlot3_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 574 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMAutoPlot3.Unchecked += new System.Windows.RoutedEventHandler(this.ckAutoPlot3_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 195:
                    this.txtPEMRangeYmin3 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 196:
                    this.txtPEMRangeYmax3 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 197:
                    this.ckPEMShow4 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 581 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMShow4.Checked += new System.Windows.RoutedEventHandler(this.ckShow4_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 581 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMShow4.Unchecked += new System.Windows.RoutedEventHandler(this.ckShow4_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 198:
                    this.cbxPEMCol4 = ((System.Windows.Controls.ComboBox)(target));
                    
                    #line 583 "..\..\PanelTraceSciChart.xaml"
                    this.cbxPEMCol4.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxCol4_SelectionChanged);
                    
                    #line default
                    #line hidden
                    return;
                case 199:
                    this.cbxPEMChan4 = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 200:
                    this.ckPEMAutoPlot4 = ((System.Windows.Controls.CheckBox)(target));
                    
                    #line 586 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMAutoPlot4.Checked += new System.Windows.RoutedEventHandler(this.ckAutoPlot4_Checked);
                    
                    #line default
                    #line hidden
                    
                    #line 586 "..\..\PanelTraceSciChart.xaml"
                    this.ckPEMAutoPlot4.Unchecked += new System.Windows.RoutedEventHandler(this.ckAutoPlot4_Unchecked);
                    
                    #line default
                    #line hidden
                    return;
                case 201:
                    this.txtPEMRangeYmin4 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 202:
                    this.txtPEMRangeYmax4 = ((DriveCM.CoolTextBox)(target));
                    return;
                case 203:
                    this.rbPEMSet1 = ((System.Windows.Controls.RadioButton)(target));
                    
                    #line 599 "..\..\PanelTraceSciChart.xaml"
                    this.rbPEMSet1.Checked += new System.Windows.RoutedEventHandler(this.PEMRadioButton_Checked);
                    
                    #line default
                    #line hidden
                    return;
                case 204:
                    this.rbPEMSet2 = ((System.Windows.Controls.RadioButton)(target));
                    
                    #line 600 "..\..\PanelTraceSciChart.xaml"
                    this.rbPEMSet2.Checked += new System.Windows.RoutedEventHandler(this.PEMRadioButton_Checked);
                    
                    #line default
                    #line hidden
                    return;
                case 205:
                    this.rbPEMSet3 = ((System.Windows.Controls.RadioButton)(target));
                    
                    #line 601 "..\..\PanelTraceSciChart.xaml"
                    this.rbPEMSet3.Checked += new System.Windows.RoutedEventHandler(this.PEMRadioButton_Checked);
                    
                    #line default
                    #line hidden
                    return;
                case 206:
                    this.rbPEMSet4 = ((System.Windows.Controls.RadioButton)(target));
                    
                    #line 602 "..\..\PanelTraceSciChart.xaml"
                    this.rbPEMSet4.Checked += new System.Windows.RoutedEventHandler(this.PEMRadioButton_Checked);
                    
                    #line default
                    #line hidden
                    return;
                case 207:
                    this.rbPEMSet5 = ((System.Windows.Controls.RadioButton)(target));
                    
                    #line 603 "..\..\PanelTraceSciChart.xaml"
                    this.rbPEMSet5.Checked += new System.Windows.RoutedEventHandler(this.PEMRadioButton_Checked);
                    
                    #line default
                    #line hidden
                    return;
                case 208:
                    this.rbPEMSet6 = ((System.Windows.Controls.RadioButton)(target));
                    
                    #line 604 "..\..\PanelTraceSciChart.xaml"
                    this.rbPEMSet6.Checked += new System.Windows.RoutedEventHandler(this.PEMRadioButton_Checked);
                    
                    #line default
                    #line hidden
                    return;
                case 209:
                    this.btnPEMStart = ((System.Windows.Controls.Button)(target));
                    
                    #line 606 "..\..\PanelTraceSciChart.xaml"
                    this.btnPEMStart.Click += new System.Windows.RoutedEventHandler(this.btnPEMStart_Click);
                    
                    #line default
                    #line hidden
                    return;
                case 210:
                    this.btnInitPEM = ((System.Windows.Controls.Button)(target));
                    
                    #line 607 "..\..\PanelTraceSciChart.xaml"
                    this.btnInitPEM.Click += new System.Windows.RoutedEventHandler(this.btnInitPEM_Click);
                    
                    #line default
                    #line hidden
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
