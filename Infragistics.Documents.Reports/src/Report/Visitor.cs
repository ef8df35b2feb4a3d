namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// Walks the report model: each element calls Process on entering and Exit on leaving itself,
    /// so a subclass overrides only the elements it collects or writes; the rest pass through
    /// Visit.
    /// </summary>
    internal abstract class Visitor
    {
        /// <summary>
        /// Called for every element entered that the subclass does not handle itself.
        /// </summary>
        protected virtual void Visit(object element) { }

        public virtual void Process(global::Infragistics.Documents.Reports.Report.Report element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Report element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Index.Item element) { Visit(element); }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.TOC.Item element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.TOC.Item element) { }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Index.Item element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Band.Band element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Band.Band element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Band.BandDivider element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Band.BandDivider element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Band.BandFooter element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Band.BandFooter element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Band.BandHeader element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Band.BandHeader element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Canvas element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Canvas element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Chain element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Chain element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Condition element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Condition element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Container element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Container element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Dummy element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Dummy element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Flow.Flow element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Flow.Flow element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Flow.FlowColumn element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Flow.FlowColumn element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Flow.FlowColumnBreak element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Flow.FlowColumnBreak element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Flow.RowBreak element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Flow.RowBreak element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Gap element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Gap element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Grid.Grid element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Grid.Grid element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Grid.GridCell element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Grid.GridCell element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Grid.GridColumn element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Grid.GridColumn element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Grid.GridDivider element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Grid.GridDivider element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Grid.GridFooter element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Grid.GridFooter element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Grid.GridHeader element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Grid.GridHeader element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Grid.GridRow element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Grid.GridRow element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Group element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Group element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Image element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Image element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Index.Index element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Index.Index element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.List.List element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.List.List element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.List.ListItem element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.List.ListItem element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Metafile element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Metafile element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.PageBreak element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.PageBreak element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickImage element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickImage element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickList.QuickList element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickList.QuickList element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickList.QuickListItem element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickList.QuickListItem element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickTable.ContainerCell element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickTable.ContainerCell element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickTable.ImageCell element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickTable.ImageCell element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickTable.QuickTable element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickTable.QuickTable element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickTable.QuickTableDivider element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickTable.QuickTableDivider element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickTable.QuickTableFooter element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickTable.QuickTableFooter element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickTable.QuickTableHeader element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickTable.QuickTableHeader element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickTable.QuickTableRow element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickTable.QuickTableRow element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickTable.TextCell element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickTable.TextCell element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.QuickText.QuickText element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.QuickText.QuickText element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Rotator element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Rotator element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Rule element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Rule element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Section.Decoration element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Section.Decoration element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Section.Section element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Section.Section element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Section.SectionFooter element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Section.SectionFooter element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Section.SectionHeader element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Section.SectionHeader element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Section.SectionPage element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Section.SectionPage element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Section.Stationery element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Section.Stationery element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Segment.Segment element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Segment.Segment element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Segment.SegmentFooter element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Segment.SegmentFooter element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Segment.SegmentHeader element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Segment.SegmentHeader element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Shapes.Arc element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Shapes.Arc element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Shapes.Ellipse element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Shapes.Ellipse element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Shapes.Label element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Shapes.Label element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Shapes.Line element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Shapes.Line element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Shapes.Path element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Shapes.Path element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Shapes.Pie element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Shapes.Pie element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Shapes.Polygon element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Shapes.Polygon element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Shapes.Polyline element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Shapes.Polyline element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Shapes.Rectangle element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Shapes.Rectangle element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Site element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Site element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Stretcher element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Stretcher element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.TOC.TOC element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.TOC.TOC element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Table.Table element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Table.Table element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Table.TableCell element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Table.TableCell element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Table.TableDivider element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Table.TableDivider element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Table.TableFooter element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Table.TableFooter element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Table.TableHeader element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Table.TableHeader element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Table.TableRow element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Table.TableRow element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Text.Text element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Text.Text element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Tree.Caption element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Tree.Caption element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Tree.Node element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Tree.Node element) { }
        public virtual void Process(global::Infragistics.Documents.Reports.Report.Tree.Tree element) { Visit(element); }
        public virtual void Exit(global::Infragistics.Documents.Reports.Report.Tree.Tree element) { }
    }
}
