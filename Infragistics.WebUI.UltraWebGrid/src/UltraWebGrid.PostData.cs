/*
 * Reads the grid's posted data on postback by one of two routes. An XML HTTP request names the
 * grid as __EVENTTARGET and has "XmlHttpRequest" as __EVENTARGUMENT. It carries a request type and
 * fields split by control characters; LoadPostData acts on it (child rows, sort, page, cell or row
 * updates, add, delete, custom), raises OnXmlHTTPRequest so a handler can take over, then puts the
 * grid alone in a fresh form to render back. An ordinary postback carries XML state changes, which
 * the serializer loads into the grid and ProcessChanges replays, binding data where needed.
 * SortBand decodes the sort lists that the requests post.
 */
using System;
using System.Globalization;
using System.Collections.Specialized;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;


namespace Infragistics.WebUI.UltraWebGrid
{
    public partial class UltraWebGrid
	{		
		#region LoadPostData

		/// <summary>
		/// Returns true only on the ordinary route with a non-empty posted value, so only then does
		/// the page go on to raise the postback change event; the XML route and an empty value both
		/// return false.
		/// </summary>
		public bool LoadPostData(string postDataKey, NameValueCollection values) 
		{

			lo.Name = GetGridName();
			// _value starts as the grid's own posted field; on the XML route it is replaced by the
			// decoded field posted under the grid's UniqueID.
			_value = values[lo.Name];
			_eventArguments = values["__EVENTARGUMENT"]; 

			// when an xml http request is made, processing encoded state
			// the "__EVENTARGUMENT" field maybe posted in the in the form value xml

			if (values["__EVENTTARGET"] == this.UniqueID && values["__EVENTARGUMENT"] == "XmlHttpRequest")
			{

				// The decoded request is the request type followed by its arguments, separated by
				// the \x01 character.
				_value = RenderDHTMLGrid.UrlDecode(values[this.UniqueID].Replace("%2b", "%2b-"));

                // These settings put the grid into XML mode with load on demand for the response
                // built below, with view state turned off for it.
                this.Browser = BrowserLevel.Xml;

                lo.LoadOnDemand = LoadOnDemand.Xml;
				
				this.IsXmlHttpRequest = true;

				this.EnableViewState = false;

				// check for client callback
				string[] reqArgs	= _value.Split( (char)0x01 );
				// reqArgs[0] picks the case below; each case reads its own fields from reqArgs[1]
				// onward.
				string sReqType		= reqArgs[ 0 ];

				XmlHTTPRequestType	requestType	= XmlHTTPRequestType.None;

				// These start empty, are filled by whichever case runs, and are then passed to
				// OnXmlHTTPRequest.
				UltraGridBand		band		= null;
				UltraGridColumn		column		= null;
				int					rowIndex	= -1;
				object[]			key			= null;
				object				row			= null;
				// Set by the cases that change data, so OnUpdateGrid fires once, after the
				// response form is built.
				bool updateGrid = false;

				switch (sReqType)
				{
					case "LODXml":
					case "NeedMoreRows":
					case "Sort":
					{
						if (sReqType == "LODXml" || sReqType == "Sort")
						{
							if (sReqType == "LODXml") requestType = XmlHTTPRequestType.LoadChildRows;
							else if (sReqType == "Sort") requestType = XmlHTTPRequestType.Sort;

							// Fields split by \x02: [0] the row path, [1] the where text, [2] the
							// sort order, [3] the column order, [4] the sort list for SortBand.
							string[] parts		= reqArgs[ 1 ].Split( ((char)0x02) );

							if (parts[ 0 ].Length > 0)
							{
								// The row path lists indexes joined by '_'. For "2_0_5",
								// rowToExpand becomes {2, 0, 5}, rowIndex takes the last index
								// (5), and a child-row load starts from the first (2).
								string[] nums = parts[ 0 ].Split('_');
								this.rowToExpand = new Int32[ nums.Length ];
								for (int i = 0; i < this.rowToExpand.Length; i++)
								{
									this.rowToExpand[ i ] = Int32.Parse( nums[ i ] );
									if (i == this.rowToExpand.Length - 1) rowIndex = this.rowToExpand[ i ];
								}

								// The sort list is applied only when a row path was posted.
								if (parts.Length > 4) band = this.SortBand( parts[ 4 ] );
								// the rows rendered back hold the top row whose child rows were asked for, which may lie past the first range or page
								if (requestType == XmlHTTPRequestType.LoadChildRows)
								{
									this.rowToStart = this.rowToExpand[ 0 ];
									// Gives the one-based page that holds the top row: rowToStart
									// 45 with PageSize 20 gives 45 / 20 + 1 = page 3. Under custom
									// paging the page index is left alone.
									if (this.lo.Pager.AllowPaging && !this.lo.Pager.AllowCustomPaging) this.lo.Pager.CurrentPageIndex = this.rowToStart / this.lo.Pager.PageSize + 1;
								}

							}

							if (parts.Length > 1) this.sqlWhere = parts[ 1 ];
							if (parts.Length > 2) this.sortOrder = parts[ 2 ];
							// The column order needs a band, so it is dropped when no sort list
							// picked one.
							if (parts.Length > 3 && band != null) band.columnsOrder = parts[ 3 ];
						}
						else if (sReqType == "NeedMoreRows")
						{
							requestType = XmlHTTPRequestType.LoadMoreRows;

							// if this is a 'need more rows', the first part of the arguments contains
							// the parent row index and the index where the rows are to be inserted.
							string[] partsMore = reqArgs[ 1 ].Split( ((char)0x02) );
							if ( partsMore.Length > 3 ) this.sortOrder = partsMore[ 3 ];
							// Fields: [0] the start row, [1] the insert index, [2] the column
							// order, [3] the optional sort order. More rows always come from band
							// 0.
							this.rowToStart		= Int32.Parse( partsMore[ 0 ] );
							this.indexToStart	= Int32.Parse( partsMore[ 1 ] );
							band = this.Bands[ 0 ];
							rowIndex			= this.rowToStart;

							if (partsMore.Length > 2 && band != null) band.columnsOrder = partsMore[ 2 ];
						}

						// A true return means the handler answered the request itself. The page's
						// controls are cleared so nothing is rendered, and no default processing
						// runs; most cases below repeat this pattern.
						if (this.OnXmlHTTPRequest( requestType, band, column, rowIndex, key, row ))
						{
							this.Page.Controls.Clear();
							return false;
						}

						// When OnInitializeDataSource returns false, the grid binds its data
						// itself; every case that needs bound rows repeats this.
						if (!this.OnInitializeDataSource()) DataBind();

						// the row whose child rows were asked for, or sorted, renders them
						UltraGridRow expanded = this.rowToExpand != null ? ResolveRowLevel( string.Join( "_", this.rowToExpand ) ) : null;
						if (expanded != null) expanded.Expanded = true;
					}
					break;

					case "UpdateCell":
					{
						requestType = XmlHTTPRequestType.UpdateCell;

						// Data is bound before the cell is resolved, so the cell's level can be
						// found among the rows.
						if (!this.OnInitializeDataSource()) DataBind();

						string[] rowInfo	= reqArgs[ 1 ].Split( ((char)0x02) );
                        // Fields split by \x02: [0] band index, [1] column index, [2] row index,
                        // [3] data keys joined by '\a', [4] new value, [5] cell level, [6] value
                        // for a row that must be added.
                        band				= this.Bands[ Int32.Parse( rowInfo[ 0 ] ) ];
						if (band != null) column	= band.Columns[ Int32.Parse( rowInfo[ 1 ] ) ];
						rowIndex			= Int32.Parse( rowInfo[ 2 ] );

						if (rowInfo[ 3 ].Length > 0)
						{
							key = this.CreateDataKeyArray(band, rowInfo[ 3 ].Split( '\a' ));
						}

						// The new value text also goes to OnXmlHTTPRequest as its row argument.
						if (rowInfo[ 4 ].Length > 0) row = rowInfo[ 4 ];

						UltraGridCell cell	= ResolveCellLevel( rowInfo[ 5 ] );

						// create new row if there is no visible container for it
						if (cell == null)
						{
							// The added row first gets rowInfo[6] in the cell. The update below
							// then writes rowInfo[4] over it, and OnUpdateCell receives rowInfo[6]
							// as the old value.
							UltraGridRow newRow	= band.AddNewInternal();
							cell				= newRow.Cells[ column.Index ];
							// Posted values are parsed with the en-US culture, whatever the page's
							// culture; every SetCellValue call in this method does the same.
							SetCellValue( cell, rowInfo[ 6 ], CultureInfo.CreateSpecificCulture("en-US") );
							newRow.DataKey		= key;
						}

						if (cell != null) this.ClientResponse.Row = cell.Row;

						if (this.OnXmlHTTPRequest( requestType, band, column, rowIndex, key, row ))
						{
							this.Page.Controls.Clear();	
							return false;
						}

						if (cell != null)
						{
							// Captured before the write, so OnUpdateCell receives the value being
							// replaced.
							object oldRowValue = cell.Value;
						
							SetCellValue( cell, rowInfo[ 4 ], CultureInfo.CreateSpecificCulture("en-US") );
							OnUpdateCell( cell, oldRowValue );
							updateGrid = true;
						}
					}
					break;

					case "UpdateRow":
					{
						requestType = XmlHTTPRequestType.UpdateRow;

						// Sections are split by \x04. The first holds the row header; each later
						// section is a kind and its payload, split by \x06.
						string[] rowInfo	= reqArgs[ 1 ].Split( ((char)0x04) );

						UltraGridRow parent = null; 
						UltraGridRow currentRow = null;
						UltraGridRow tempRow = null;
						UltraGridRow ownerRow = null;

						// Header fields split by \x02: [0] flags, [1] band index, [2] row level,
						// [3] data keys, [4] rows range, [5] optional sort order.
						string[] firstpart = rowInfo[ 0 ].Split( ((char)0x02) );
						if (firstpart.Length > 5) this.sortOrder = firstpart[ 5 ];
						
						// databind if we are not in single-level postback mode
						if (!this.OnInitializeDataSource())
						{
							// Binding runs from row 0 with the client's posted range. Both
							// settings are restored afterwards, so the rest of the request sees
							// the values they had before.
							int rowsToStart		= this.rowToStart;
							this.rowToStart		= 0;

							int rowsRange		= this.lo.RowsRange;
							this.lo.RowsRange	= Int32.Parse( firstpart[ 4 ] );

							DataBind();

							this.rowToStart		= rowsToStart;
							this.lo.RowsRange	= rowsRange;
						}

						int rowFlags			= Int32.Parse( firstpart[ 0 ] );
						band					= this.Bands[ Int32.Parse( firstpart[ 1 ] ) ];
						key = this.CreateDataKeyArray(band, firstpart[ 3 ].Split('\a'));
						// With bit 0 clear, the header names an existing row to update. With it
						// set, parent stays null until an AddNewRow section supplies the row.
						if ((rowFlags & 0x1) == 0)
						{
							parent				= this.ResolveRowLevel( firstpart[ 2 ] );
							// A row that is not among the bound rows is built as a detached row in
							// a new collection for the band, carrying the posted keys.
							if (parent == null)
							{
								RowsCollection rows = new RowsCollection();
								rows.Band = band;
								parent = new UltraGridRow();
                                rows.Add(parent, false, false);
								parent.setParentCollection(rows);
								key = this.CreateDataKeyArray(band, firstpart[ 3 ].Split('\a'));
								// A single key is stored bare; several keys are stored as the
								// array.
								parent.DataKey = key.Length == 1 ? key[0] : key;
							}

							parent.DataChanged = DataChanged.Modified;
						}

						for ( int j = 1; j < rowInfo.Length; j++)
						{
							string[] subRowInfo	= rowInfo[ j ].Split( ((char)0x06) );
							string[] childInfo	= subRowInfo[ 1 ].Split( ((char)0x02) );

							switch ( subRowInfo[0] )
							{
								case "CellValues":
								{
									// Cells are split by \x03, and each is split by \x05 into key,
									// index and value. A cell not found by key is taken by index,
									// growing the collection first: index 3 with one cell present
									// adds three cells.
									foreach (string cell in subRowInfo[ 1 ].Split( '\x0003' ) )
									{
										string[] cellInfo = cell.Split( '\x0005' );
										UltraGridCell nextCell = parent.Cells.FromKey(cellInfo[ 0 ]);
										if (nextCell == null)
										{
											int index = int.Parse( cellInfo[ 1 ] );
											while(index >= parent.Cells.Count)
											{
												parent.Cells.Add( new UltraGridCell() );
											}
											nextCell = parent.Cells[ index ];
										}
                                        
                                        string nextCellValue = nextCell.Text;
                                        if(nextCell.Value != null)
                                        	nextCellValue = nextCell.Value.ToString();
	
										// The value is written only when its string form differs
										// from the posted text; the cell's Text is compared
										// instead when its Value is null.
										if (nextCell != null && nextCellValue != cellInfo[ 2 ])
										{
											SetCellValue(nextCell, cellInfo[ 2 ], CultureInfo.CreateSpecificCulture("en-US"));
										}
									}

								}
								break;

								case "AddNewRow":
								{
									// parse parent header information (to be used for inserting the row) 
									if (childInfo[ 0 ].Length > 0)
									{
										parent = this.ResolveRowLevel( childInfo[ 0 ] );
									}

									// ignore data key if this is a row template
									if (childInfo[ 1 ].Length > 0)
									{
										key = this.CreateDataKeyArray(band, childInfo[ 1 ].Split( '\a' ));
									}

									// Band 0 adds through the band. A child band's row goes into
									// the parent row's Rows, or into a new owner row's collection
									// when no parent was resolved, and its keys become the row
									// argument.
									if (band.Index == 0) currentRow = band.AddNew();
									else
									{
										RowsCollection rows;

										if (parent != null) rows = parent.Rows;
										else
										{
											ownerRow = new UltraGridRow();
											rows = ownerRow.Rows;
											rows.setOwner( ownerRow );
											rows.Band = band;
										}

										currentRow = new UltraGridRow();
										rows.Add(currentRow, false, true);
										currentRow.setParentCollection(rows);
										row = key;
									}

									currentRow.DataChanged = DataChanged.Added;
									// The added row becomes parent, so later sections and the
									// events below act on it.
									parent = currentRow;
								}
								break;

								case "UpdateCell":
								{
									if (band != null) column = band.Columns.FromKey( childInfo[ 0 ] );
                                    
									// use the current row if it was created by an AddNewRow, otherwise
									// create a clone of the parent row and hold the old values
									if (currentRow != null) parent = currentRow;
									else
									{
										// The clone is made once per request, before this section
										// writes any cell, so it holds the row's earlier values.
										// It becomes OnUpdateRow's row argument and supplies
										// OnUpdateCell's old values.
										if ( tempRow == null )
										{
											tempRow = new UltraGridRow();
											tempRow.setParentCollection( parent.ParentCollection );

											for (int q = 0; q < parent.Cells.Count;q++)
											{
												tempRow.Cells.Add();
												tempRow.Cells[q].Value = parent.Cells[q].Value;
											}

											row	= tempRow;
										}
									}

                                    
                                    // column comes from the key in childInfo[0]. The written cell
                                    // is flagged so that it raises OnUpdateCell below.
                                    SetCellValue(parent.Cells[column.Index], childInfo[ 1 ], CultureInfo.CreateSpecificCulture("en-US"));
									parent.Cells[column.Index].DataChanged = true;
								}
								break;

							} // switch (subRowInfo[0])

						}  // loop thru subRowInfo

						this.ClientResponse.Row = parent;

						if (this.OnXmlHTTPRequest( XmlHTTPRequestType.UpdateRow, band, null, -1, key, parent ))
						{
							this.Page.Controls.Clear();
							return false;
						}

						// an added row raises AddRow alone: its new data was already inserted into the parent rows collections
						if ((rowFlags & 0x1) != 0)
							this.OnAddRow( parent );
						else
						{
							// Only flagged cells raise OnUpdateCell. The old value comes from the
							// clone when one was made, and is null otherwise.
							for ( int k = 0; k < parent.Cells.Count; k++)
							{
								if (parent.Cells[ k ].DataChanged) 
									this.OnUpdateCell( parent.Cells[ k ], tempRow == null ? null : tempRow.Cells[ k ].Value );
							}

							this.OnUpdateRow( parent, row );
						}
						updateGrid = true;
					}
					break;

					case "AddNewRow":
					{
						requestType = XmlHTTPRequestType.AddNewRow;

						string[] rowInfo	= reqArgs[ 1 ].Split( ((char)0x02) );
                        // Fields split by \x02: [0] band index, [1] row index, which may be empty.
                        // No row is added here; only OnXmlHTTPRequest is raised.
                        band				= this.Bands[ Int32.Parse( rowInfo[ 0 ] ) ];
						
						if (rowInfo[ 1 ].Length > 0) rowIndex = Int32.Parse( rowInfo[ 1 ] );

						if (this.OnXmlHTTPRequest( requestType, band, column, rowIndex, key, row ))
						{
							this.Page.Controls.Clear();
							return false;
						}
					}
					break;

					case "DeleteRow":
					{
						requestType = XmlHTTPRequestType.DeleteRow;
						string[] rowInfo	= reqArgs[ 1 ].Split( '\x04' );
						string[] rowParts	= rowInfo[ 0 ].Split( '\x02' ); // band|row index|key|level|sort order
						if (rowParts.Length > 4) this.sortOrder = rowParts[ 4 ];

						if (rowParts[1].Length > 0) rowIndex = Int32.Parse( rowParts[1] );
						string[] pageInfo = null;
						// A third section, split by \x03, can carry the page to show next. A
						// second field that is not a number leaves nextPage at -1 and the paging
						// unchanged.
						if (rowInfo.Length >= 3)
							pageInfo = rowInfo[ 2 ].Split( '\x03' );

						int nextPage = -1;
						if (pageInfo != null && pageInfo.Length == 2)
						{
							try
							{
								nextPage = int.Parse(pageInfo[1]);
							}
							catch (FormatException)
							{
							}
						}

						if (nextPage >= 0)
						{
							this.lo.Pager.CurrentPageIndex = nextPage;
							// Page 3 with PageSize 20 starts binding at row 40; page 0 or 1 starts
							// at row 0.
							this.rowToStart = Math.Max( 0, nextPage - 1 ) * this.lo.Pager.PageSize;
						}

						// always execute DataBind before delete
						if (!this.OnInitializeDataSource()) DataBind();

						band = this.Bands[ Int32.Parse( rowParts[ 0 ] ) ];
						
						if (rowParts[2].Length > 0)
						{
							key = this.CreateDataKeyArray(band, rowParts[ 2 ].Split( '\a' ));
						}

						UltraGridRow expectedRow = this.ResolveRowLevel( rowParts[ 3 ] );

						// An unresolved row is rebuilt as a detached row from the CellValues
						// sections. Each section makes a fresh row, so the last one wins; an empty
						// section, or one without a payload, stops the scan.
						if (expectedRow == null)
						{
							for (int i = 1; i < rowInfo.Length; i++)
							{
								if ((rowInfo[i] == null) || (rowInfo[i] == ""))
									break;
								string[] subRowInfo	= rowInfo[ i ].Split( '\x06' );
								if (subRowInfo.Length <= 1)
									break;
								expectedRow = new UltraGridRow();
								RowsCollection rows = new RowsCollection();
								rows.Band = band;
								rows.Add(expectedRow, false, false);
								expectedRow.setParentCollection(rows);

								switch ( subRowInfo[0] )
								{
									case "CellValues":
									{
										foreach (string cell in subRowInfo[ 1 ].Split( '\x0003' ) )
										{
											string[] cellInfo = cell.Split( '\x0005' );
											UltraGridCell nextCell = expectedRow.Cells.FromKey(cellInfo[ 0 ]);
											if (nextCell == null)
											{
												int index = int.Parse( cellInfo[ 1 ] );
												while(index >= expectedRow.Cells.Count)
												{
													expectedRow.Cells.Add( new UltraGridCell() );
												}
												nextCell = expectedRow.Cells[ index ];
											}
											
                                            string nextCellValue = nextCell.Text;
                                            if(nextCell.Value != null)
                                            	nextCellValue = nextCell.Value.ToString();
											
											if (nextCell != null && nextCellValue != cellInfo[ 2 ])
											{
												SetCellValue(nextCell, cellInfo[ 2 ], CultureInfo.CreateSpecificCulture("en-US"));
											}
										}

										break;
									}
								}
							}
						
							// Keyed like UpdateRow's detached row: one key is stored bare, several
							// as the array, none as null.
							expectedRow.DataKey = key != null && key.Length == 1 ? key[0] : key;
						}
						this.ClientResponse.Row = expectedRow;
						row				= expectedRow;

						if (this.OnXmlHTTPRequest( requestType, band, column, rowIndex, key, row ))
						{
							// Clear the Rows since the rows are created by the delete request in
							// the case when parents are deleted.
							this.Rows.Clear( );
							// In this case the page's controls are kept, but the grid's rows are
							// cleared.
							this.ClientResponse.Row = null;
							return false;
						}
						
						if (expectedRow != null)
						{
							// OnDeleteRow runs only when a row was resolved or rebuilt.
							OnDeleteRow( expectedRow, rowIndex );
							updateGrid = true;
						}
					}
					break;

					case "Custom":
					{
						requestType = XmlHTTPRequestType.Custom;
						row	= reqArgs[ 1 ];

						// The handler's result is ignored here, so the grid is always rendered
						// back.
						OnXmlHTTPRequest( requestType, null, null, -1, (object[])null, row );
					}
					break;

					case "Page":
					{
						requestType = XmlHTTPRequestType.Page;
						row			= reqArgs[ 1 ];

						// reqArgs[1] is the new page, [2] the old one and [3] an optional sort
						// order. Page 2 with PageSize 20 starts at row 20.
						int newPageIndex		= int.Parse( (string)row );
						int oldPageIndex	= int.Parse( reqArgs[2] );

						if (reqArgs.Length > 3) this.sortOrder = reqArgs[3];

						this.rowToStart = (newPageIndex - 1) * this.lo.Pager.PageSize ;

						if (this.OnXmlHTTPRequest( XmlHTTPRequestType.Page, null, null, -1, (string)null, newPageIndex ))
						{
							this.Page.Controls.Clear();
							return false;
						}

						// The page index is set only after the handler declined the request, and
						// before OnPageIndexChanged, which can still cancel the response.
						this.lo.Pager.CurrentPageIndex = newPageIndex;

						// The data source is initialised before the page-changed event, but
						// binding waits until after it.
						bool dbinit = this.OnInitializeDataSource();

						if (this.OnPageIndexChanged( newPageIndex, oldPageIndex ))
						{
							this.Page.Controls.Clear();	
							return false;
						}
						
						// databind if not in single level-postback
						if (!dbinit)
							DataBind();
					}
					break;
				}
				
				// process all external events - update the original values in ALL grid rows
				HtmlForm originForm = null;

				// The first HtmlForm on the page is kept in OriginalForm, with the grid's parent
				// in OriginalParent, before the page is emptied.
				for ( int f = 0; f < this.Page.Controls.Count; f++)
				{
					originForm = this.Page.Controls[ f ] as HtmlForm;
					if (originForm != null)
					{
						this.OriginalParent = this.Parent;
						this.Page.Controls.Remove( originForm );
						this.OriginalForm = originForm;
						break;
					}
				}
				this.Page.Controls.Clear();

				// render back to client
				HtmlForm form = new HtmlForm();
				// The new form holds only the grid, so the response renders the grid alone.
				form.EnableViewState = false;
				this.Page.Controls.Add( form );
				form.Controls.Add( this );

				// fire internal event
				if (updateGrid)
					this.OnUpdateGrid( this );

				// Returning false keeps the page from raising the postback change event on the XML
				// route.
				return false;

			}

			if (this._value != null && this._value.Length > 0)
			{
				try
				{
					// The posted state is a list of StateChange elements. Wrapping it in a root
					// element and prefixing the tags makes a single XML document for the
					// serializer.
					StringBuilder strValue = new StringBuilder(RenderDHTMLGrid.UrlDecode(_value.Replace("+", "%2b-")).Trim());

					// Always apply the name space.  The xml is incomplete without it.
					strValue.Insert( 0, "<igtbl:UltraWebGrid>" );
					strValue.Append( "</igtbl:UltraWebGrid>" );
					strValue = strValue.Replace("<StateChange ", "<igtbl:StateChange ");
					strValue = strValue.Replace("</StateChange>", "</igtbl:StateChange>");

					Infragistics.WebUI.Util.Serialization.Serializer.LoadFromXml( this, strValue.ToString(),false );

					// restore ss, sc, sr objects under lo so GetChangeSet works correctly.
					this.oldSelRows = this.lo.SelectedRows;
					this.oldSelCells = this.lo.SelectedCells;
					this.oldSelCols = this.lo.SelectedColumns;

					// Loading left the posted selections in lo. They move to the old* fields, and
					// lo gets new empty selection collections.
					this.lo.selectedRows = new SelectedRowsCollection( this.lo );
					this.lo.selectedCells = new SelectedCellsCollection( this.lo );
					this.lo.selectedColumns = new SelectedColsCollection( this.lo );

					// Rows Collection doesn't DataBind if any row was deleted manually (through ondemand api).
					if ((this.lo.Rows.Count == 0) && this.RowsDeleted == false  && ( !  this.OnInitializeDataSource() ) )
					{
						// Binding is skipped only when view state is on, the first state change is
						// SortedColumns or ColumnGroup, and band 0 has columns.
						if (( ! (this.lo.Grid.EnableViewState) || (this.lo.StateChanges.Count <= 0) ||  
							(! (this.lo.StateChanges[0].Type == "SortedColumns" || this.lo.StateChanges[0].Type == "ColumnGroup")) || ((this.lo.Bands.Count <= 0) ||  (this.lo.Bands[0].Columns.Count <= 0))))
						this.DataBind();
					}
					
					// ProcessChanges may set needDataBind. The flag is reset before and after, so
					// only this replay decides whether to bind.
					this.needDataBind = false;
					ProcessChanges( this.lo.StateChanges, false);

					if (this.needDataBind && (!this.OnInitializeDataSource()))
						this.DataBind();

					this.needDataBind = false;
				}
				catch (Exception ex)
				{
					// Any failure while decoding, loading or replaying is rethrown as a new
					// Exception carrying only the message.
					throw new Exception(ex.Message);
				}
				return true;
			}
			else 
				return false;
		}
		#endregion

		/// <summary>Sorts and groups the band that the list names by all of the columns it lists ("band|column:grouped:indicator|…", as the Sort request's fifth part and the requests' sort order give them); returns the band.</summary>
		internal UltraGridBand SortBand( string list )
		{
			// With "0|2:true:1|4:false:2", band 0 sorts by column 2, grouped and ascending, and
			// then by column 4, descending.
			string[] bands	= list.Split( '|' );

			UltraGridBand band = this.Bands[ Int32.Parse( bands[ 0 ] ) ];
			band.SortedColumns.Clear(); // the request lists all of the band's sorted columns
		
			for ( int b = 1; b < bands.Length; b++)
			{
				string[] sortCols	= bands[ b ].Split( ':' );
				UltraGridColumn col = band.Columns[ Int32.Parse( sortCols[ 0 ] ) ];

				// Grouping is only ever switched on here; a column posted as not grouped keeps its
				// earlier setting.
				if (sortCols[ 1 ] == "true") col.IsGroupByColumn = true;
				band.SortedColumns.Add( col );

				// Indicator codes: 1 is ascending, 2 descending, 3 disabled, and anything else
				// none.
				switch (sortCols[ 2 ])
				{
					case "1" : 
						col.SortIndicator = SortIndicator.Ascending;
						break;
				
					case "2" : 
						col.SortIndicator = SortIndicator.Descending;
						break;
				
					case "3" : 
						col.SortIndicator = SortIndicator.Disabled;
						break;
				
					default :
						col.SortIndicator = SortIndicator.None;
						break;
				}
			}
			return band;
		}
	}
}
