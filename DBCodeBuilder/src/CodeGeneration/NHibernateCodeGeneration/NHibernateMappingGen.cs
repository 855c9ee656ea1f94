/*
 * Generates, for one database table or view, the C# source of an entity class and of a matching
 * NHibernate by-code ClassMapping, held in separate StringBuilders. Generate sets the model and
 * settings. GenerateCode then resets all builders and runs EmitClassName, EmitProps,
 * EmitManyToOne, EmitBags and EmitEndClass in that order, appending to the entity text, the
 * mapping text, the constructor list initialisers and a warning log. The order matters:
 * ComposeMultiID, run from EmitClassName, fills ColumnClassDictionary, and EmitProps fills
 * localFKCols, and later steps read both. Foreign keys count only when the other table is in
 * ModelContainer.DrawingTableModels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DBCodeBuilder.CodeGeneration.Domain;
using DBCodeBuilder.Core.Classes;
using DBCodeBuilder.Core.Enum;
using DBCodeBuilder.Core.Interfaces;
using DBCodeBuilder.Core.Models;
using FenraLin.Data.DbMetadataClasses;

namespace DBCodeBuilder.CodeGeneration.NHibernateCodeGeneration
{
	/// <summary>
	/// An instance can be reused. Each Generate call rebuilds every builder, so Code, CodeMapping
	/// and LogMessage hold only the last call's output.
	/// </summary>
	public class NHibernateMappingGen : IMappingGenerator
	{
		#region API
		/// <summary>
		/// Read only after a Generate call; before that the builders are null.
		/// </summary>
		public string Code { get { return builder.ToString(); } }
		public string CodeMapping { get { return builderMapping.ToString(); } }
		/// <summary>
		/// Recomputed on every read from Model, so it follows any later change to
		/// UserMapping.ClassName.
		/// </summary>
		public string GeneratedClassName { get { return BuildClassName(); } }
		public string LogMessage { get { return builderLog.ToString(); } }

		public void Generate(string owner, string tableName, MapGenSettings settings)
		{
			Model = new TableModel { Owner = owner, Name = tableName, ObjectType = DbObjectType.Table };
			Settings = settings;
			// The name is looked up as "owner.table", first as a table and then as a view. If
			// neither is found an exception is thrown, and a view sets ObjectType so later steps
			// pick view key handling.
			Model.MetaData = FenraLin.Data.DbMetadata.GetTable(owner + "." + tableName, "app", true, true, true, false, true);
			if (Model.MetaData == null)
			{
				Model.MetaData = FenraLin.Data.DbMetadata.GetView(owner + "." + tableName, "app");
				if (Model.MetaData == null) throw new Exception("Non è stata trovata nessuna tabella o vista col nome/schema fornito: " + owner + "." + tableName);
				Model.ObjectType = DbObjectType.View;
			}
			GenerateCode();
		}

		public void Generate(TableModel md, MapGenSettings settings)
		{
			// The given model is used as is. An empty ForcedPrimaryKey is needed because
			// EmitClassName, EmitProps and EmitEndClass call Split on it.
			Model = md;
			if (Model.ForcedPrimaryKey == null) Model.ForcedPrimaryKey = "";
			Settings = settings;
			GenerateCode();
		}
		#endregion

		#region private members

		private StringBuilder builder;
		private StringBuilder builderMapping;
		private StringBuilder listInit;
		private StringBuilder builderLog;
		private MapGenSettings Settings;
		private int Sequenciator = 0;
		private TableModel Model;
		private Dictionary<string, string> ColumnClassDictionary;
		private List<string> localFKCols;

		void GenerateCode()
		{
			ColumnClassDictionary = new Dictionary<string, string>();
			builder = new StringBuilder();
			builderMapping = new StringBuilder();
			listInit = new StringBuilder();
			builderLog = new StringBuilder();
			// Resetting the counter makes the numeric suffixes from GetFKModifier restart at 0 for
			// each generated class.
			Sequenciator = 0;
			EmitClassName();
			EmitProps();
			EmitManyToOne();
			EmitBags();
			EmitEndClass();
			// EmitClassName wraps the constructor in two "~" markers around a {LIST_INIT}
			// placeholder. When EmitBags added list initialisers, the placeholder is filled and
			// the markers are dropped. Otherwise everything from the first to the last "~" is cut,
			// so a class without collections gets no explicit constructor.
			builder.Replace("{LIST_INIT}", listInit.ToString());
			if (!string.IsNullOrEmpty(listInit.ToString()))
				builder.Replace("~", string.Empty);
			else
			{
				int from = builder.ToString().IndexOf("~");
				int to = builder.ToString().LastIndexOf("~", StringComparison.Ordinal);
				builder.Remove(from, (to - from) + 1);
			}
		}

		/// <summary>
		/// Returns a format template rather than final text. The slot for the class body is {0},
		/// and the namespace braces come out doubled so that a later string.Format turns them into
		/// single braces. Using directives are chosen by searching tab's already generated text; a
		/// null tab gets them unconditionally.
		/// </summary>
		public string GetFileStructure(TableModel tab, string nameSp, CodeFileStructure toGen, string referencedNamespace)
		{
			StringBuilder sb = new StringBuilder();
			if (toGen == CodeFileStructure.Domain) {
				// "using System;" is added only when the generated class text mentions DateTime.
				if (tab != null && tab.GeneratedClass.Contains("DateTime")) sb.AppendFormat("using System;\r\n");
			}
			if (toGen == CodeFileStructure.Domain)
			{
				if (tab == null)
					sb.AppendFormat("using System.Collections.Generic;\r\n\r\n");
				else
					if (tab.GeneratedClass.Contains("IList"))
						sb.AppendFormat("using System.Collections.Generic;\r\n\r\n");
				else
						sb.AppendFormat("\r\n");
			}
			else
			{
				if (!string.IsNullOrEmpty(referencedNamespace)) sb.AppendFormat("using {0};\r\n", referencedNamespace);
				// NHibernate.Mapping.ByCode is needed for Generators and Cascade, so it is added
				// only when the mapping text contains either word.
				if (tab == null)
					sb.AppendFormat("using NHibernate.Mapping.ByCode;\r\n");
				else
					if (tab.GeneratedMapping.Contains("Generator") || tab.GeneratedMapping.Contains("Cascade"))
					sb.AppendFormat("using NHibernate.Mapping.ByCode;\r\n");
				sb.AppendFormat("using NHibernate.Mapping.ByCode.Conformist;\r\n");
				sb.AppendFormat("\r\n");
			}
			sb.AppendFormat("namespace {0}\r\n", nameSp);
			// AppendFormat turns "{{{{" into "{{", which the later string.Format reduces to "{".
			sb.AppendFormat("{{{{\r\n");
			sb.Append("{0}");
			sb.AppendFormat("}}}}");
			return sb.ToString();
		}

		private void EmitClassName()
		{
			// The partial modifier depends on Settings.GeneretePartialDomain; the spacing gives
			// "public partial class" or "public class".
			builder.AppendFormat("\tpublic{1}class {0}\r\n", GeneratedClassName, Settings.GeneretePartialDomain ? " partial " : " ");
			builder.AppendFormat("\t{{\r\n");
			builder.AppendFormat("~");
			builder.AppendFormat("\t\tpublic {0}()\r\n", GeneratedClassName);
			builder.AppendFormat("\t\t{{\r\n");
			// Through AppendFormat this writes the literal "{LIST_INIT}" that GenerateCode
			// replaces.
			builder.AppendFormat("{{LIST_INIT}}");
			builder.AppendFormat("\t\t}}\r\n\r\n");
			builder.AppendFormat("~");
			builderMapping.AppendFormat("\tpublic class {0}Map : ClassMapping<{0}>\r\n", GeneratedClassName);
			builderMapping.AppendFormat("\t{{\r\n");
			builderMapping.AppendFormat("\t\tpublic {0}Map()\r\n", GeneratedClassName);
			builderMapping.AppendFormat("\t\t{{\r\n");
			builderMapping.AppendFormat("\t\t\tTable(\"{0}\");\r\n", Model.Name);
			builderMapping.AppendFormat("\t\t\tSchema(\"{0}\");\r\n", Model.Owner);
			builderMapping.AppendFormat("\t\t\tLazy(true);\r\n");

			MetaDataTable md = Model.MetaData;
			// The Id mapping follows the key shape. A view without a PK uses ForcedPrimaryKey
			// split on '|': no names gives an IDFAKE id, one name a simple assigned id, and more
			// names a composed id. For example "A|B" goes to ComposeMultiID with [A, B]. A table
			// without a PK gets no Id line here.
			if (!md.HasPrimaryKey)
			{
				if (Model.ObjectType == DbObjectType.View)
				{
					string[] pks = Model.ForcedPrimaryKey.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
					if (!pks.Any()) builderMapping.AppendFormat("\t\t\tId(x => x.{0}, map => map.Generator(Generators.Assigned));\r\n", "IDFAKE");
					else if (pks.Count() == 1) builderMapping.AppendFormat("\t\t\tId(x => x.{0}, map => map.Generator(Generators.Assigned));\r\n", pks[0]);
					else ComposeMultiID(pks.ToList());
				}
			}
			else if (md.PrimaryKey.ColumnNames.Count == 1)
			{
				string primary = md.PrimaryKey.ColumnNames[0];
				// A single-column key with a sequence gets a Sequence generator named
				// "owner.sequence". Without a sequence only the column is mapped.
				if (md.HasSequence)
				{
					builderMapping.AppendFormat("\t\t\tId(x => x.{0}, map =>\r\n", primary);
					builderMapping.AppendFormat("\t\t\t{{\r\n");
					builderMapping.AppendFormat("\t\t\t\tmap.Column(\"{0}\");\r\n", primary);
					if (!md.HasSequence)
						builderMapping.AppendFormat("\t\t\t\tmap.Generator(Generators.Assigned);\r\n");
					else
						builderMapping.AppendFormat("\t\t\t\tmap.Generator(Generators.Sequence, g => g.Params(new {{ sequence = \"{0}.{1}\" }}));\r\n", Model.Owner, md.SequenceName);
					builderMapping.AppendFormat("\t\t\t}});\r\n");
				}
				else
				{
					builderMapping.AppendFormat("\t\t\tId(x => x.{0}, map => map.Column(\"{0}\"));\r\n", primary);
				}
			}
			else
			{
				// Composite primary keys go through the same composed-id path as forced
				// multi-column view keys.
				ComposeMultiID(md.PrimaryKey.ColumnNames);
			}
		}

		/// <summary>
		/// Maps each key column inside ComposedId. A column that is the only column of a generated
		/// parent FK becomes a ManyToOne to the referenced class; any other column becomes a plain
		/// property.
		/// </summary>
		private void ComposeMultiID(IEnumerable<string> list)
		{
			MetaDataTable md = Model.MetaData;
			List<MetaDataForeignKey> allparentFks = md.ForeignKeys.Where(t => t.IsParent).ToList();
			List<MetaDataForeignKey> fks = GetUsedForeignKeys(allparentFks);

			List<MetaDataForeignKey> realFks;
			// If the first reference has no NameOfRepresentingFK, all used FKs are kept. Otherwise
			// an FK is kept only when its matching reference has Generate set, and Single throws
			// unless exactly one reference carries that FK name.
			if (Model.References.Count > 0 && string.IsNullOrEmpty(Model.References[0].NameOfRepresentingFK))
				realFks = fks;
			else realFks = fks.Where(key => Model.References.Single(t => t.NameOfRepresentingFK == key.Name).Generate).ToList();

			builderMapping.AppendFormat("\t\t\tComposedId(mapper =>\r\n");
			builderMapping.AppendFormat("\t\t\t{{\r\n");
			string propName;
			TableModel targetModel;
			foreach (string pkCol in list)
			{
				// SingleOrDefault throws if two single-column FKs share this key column.
				MetaDataForeignKey fk = realFks.SingleOrDefault(t => t.BaseColumnNames.Contains(pkCol) && t.BaseColumnNames.Count == 1);
				if (fk != null)
				{
					if (fk.BaseColumnNames.Count == 1)
					{
						// The referenced model exists because GetUsedForeignKeys filtered on it,
						// but Single still throws if it is registered twice.
						targetModel = ModelContainer.DrawingTableModels.Single(t => t.Owner == fk.Reference.Owner && t.Name == fk.Reference.TableName);
						if (!string.IsNullOrEmpty(targetModel.UserMapping.ClassName))
							propName = targetModel.UserMapping.ClassName;
						else
							propName = BuildClassName(fk.Reference.Owner, fk.Reference.TableName);
						// Add throws if the same key column is seen twice. The key column is reached
						// through the referenced class's own key property.
						ColumnClassDictionary.Add(pkCol,propName + "." + fk.Reference.ColumnNames[0]);
						// Example: key column CUSTOMER_ID with an FK to APP.CUSTOMER(ID) stores
						// "AppCustomer.ID" and emits mapper.ManyToOne(p => p.AppCustomer, p =>
						// p.Column("CUSTOMER_ID")).
						builderMapping.AppendFormat("\t\t\t\tmapper.ManyToOne(p => p.{0}, p => p.Column(\"{1}\"));\r\n", propName, pkCol);
					}
				}
				else
					builderMapping.AppendFormat("\t\t\t\tmapper.Property(x => x.{0});\r\n", pkCol);
			}
			builderMapping.AppendFormat("\t\t\t}});\r\n");
		}

		private void EmitProps()
		{
			MetaDataTable md = Model.MetaData;
			List<MetaDataForeignKey> allparentFks = md.ForeignKeys.Where(t => t.IsParent).ToList();
			List<MetaDataForeignKey> fks = GetUsedForeignKeys(allparentFks);
			string[] tblForcedPKs = Model.ForcedPrimaryKey.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			List<string> tblPKs = new List<string>();

			List<MetaDataForeignKey> realFks;
			// This is the same FK filter as in ComposeMultiID, so both steps agree on which
			// columns become references.
			if (Model.References.Count > 0 && string.IsNullOrEmpty(Model.References[0].NameOfRepresentingFK))
				realFks = fks;
			else realFks = fks.Where(key => Model.References.Single(t => t.NameOfRepresentingFK == key.Name).Generate).ToList();

			// Columns of the FKs get no scalar property, because EmitManyToOne exposes them as an
			// object reference.
			localFKCols = realFks.SelectMany(key => key.BaseColumnNames).ToList();
			// tblPKs holds the columns already mapped inside Id or ComposedId. They still get a
			// class property but no separate Property(...) line.
			if (md.HasPrimaryKey)
				tblPKs.AddRange(md.PrimaryKey.ColumnNames);
			else if (Model.ObjectType == DbObjectType.View && tblForcedPKs.Any())
				tblPKs.AddRange(tblForcedPKs);
			else
			{
				// A table without keys only logs a warning. A view without a forced key gets the
				// IDFAKE property that EmitClassName's Id line points to.
				if (Model.ObjectType == DbObjectType.Table)
					builderLog.AppendFormat("WARNING: No keys found for selected table entity: {0}.{1}\r\n", Model.Owner, Model.Name);
				else if (string.IsNullOrEmpty(Model.ForcedPrimaryKey)) builder.AppendFormat("\t\tpublic virtual int IDFAKE {{ get; set; }}\r\n");
			}
			// Properties follow column position, and the C# type comes from the column's database
			// type and nullability.
			foreach (MetaDataTableColumn column in md.Columns.OrderBy(t => t.Position))
			{
				if (localFKCols.Contains(column.Name)) continue;
				builder.AppendFormat("\t\tpublic virtual {0} {1} {{ get; set; }}\r\n", Utility.GetCSType(column.DbHType, column.Nullable), column.Name);
				if (!tblPKs.Contains(column.Name))//se la colonna non fa parte della pk dentro l'id, scrivo il tag d'accesso
					builderMapping.AppendFormat("\t\t\tProperty(x => x.{0});\r\n", column.Name);
			}
		}

		/// <summary>
		/// Emits one reference property and its ManyToOne mapping for each generated parent FK.
		/// </summary>
		private void EmitManyToOne()
		{
			MetaDataTable md = Model.MetaData;
			List<MetaDataForeignKey> allparentFks = md.ForeignKeys.Where(t => t.IsParent).ToList();
			List<MetaDataForeignKey> fks = GetUsedForeignKeys(allparentFks);

			List<MetaDataForeignKey> realFks;
			if (Model.References.Count > 0 && string.IsNullOrEmpty(Model.References[0].NameOfRepresentingFK))
				realFks = fks;
			else realFks = fks.Where(key => Model.References.Single(t => t.NameOfRepresentingFK == key.Name).Generate).ToList();

			foreach (MetaDataForeignKey fk in realFks)
			{
				// When several FKs point to the same table name, each property name gets a suffix
				// from its base columns. For example, FKs on CREATED_BY and UPDATED_BY to APP.USER
				// give AppUserCREATED_BY and AppUserUPDATED_BY.
				bool multiplefksOnSameTable = IsMultipleFksToSameTable(fks, fk);//true se ci sono più fks verso lo stesso tavolo
				TableModel referencedModel = ModelContainer.DrawingTableModels.Single(t => t.Owner == fk.Reference.Owner && t.Name == fk.Reference.TableName);
				TableModel thisModel = ModelContainer.DrawingTableModels.Single(t => t.Owner == md.Schema && t.Name == md.Name);
				// The nullability, cascade and lazy settings come from the first reference of this
				// table to the referenced table.
				DbRelationship rel = thisModel.References.First(t => t.RefOwner == referencedModel.Owner && t.RefTable == referencedModel.Name);
				string className;
				if (!string.IsNullOrEmpty(referencedModel.UserMapping.ClassName))
					className = referencedModel.UserMapping.ClassName;
				else
					className = BuildClassName(fk.Reference.Owner, fk.Reference.TableName);

				string modifier = GetFKModifier(multiplefksOnSameTable, fk);//restituisce stringa vuota se multiplefksOnSameTable è false, altrimenti concatena le colonne base della fk

				builder.AppendFormat("\t\tpublic virtual {0} {0}{1} {{ get; set; }}\r\n", className, modifier);
				// A key column that ComposeMultiID already mapped inside the composed id keeps its
				// property but is not mapped again.
				if (fk.BaseColumnNames.Count == 1 && ColumnClassDictionary.ContainsKey(fk.BaseColumnNames[0])) continue;
				builderMapping.AppendFormat("\t\t\tManyToOne(x => x.{0}, map =>\r\n", className + modifier);
				builderMapping.AppendFormat("\t\t\t\t{{\r\n");
				if (fk.BaseColumnNames.Count == 1)
					builderMapping.AppendFormat("\t\t\t\t\tmap.Column(\"{0}\");\r\n", fk.BaseColumnNames[0]);
				else
				{
					// Builds "k => k.Name("A"), k => k.Name("B")" for columns A and B; the
					// trailing comma and space are then trimmed.
					string colList = fk.BaseColumnNames.Aggregate("", (current, bcN) => current + String.Format("k => k.Name(\"{0}\"), ", bcN));
					colList = colList.TrimEnd(new char[] { ' ', ',' });
					builderMapping.AppendFormat("\t\t\t\t\tmap.Columns({0});\r\n", colList);
				}
				// NullableDirect is inverted because the mapping call asks for NotNullable.
				builderMapping.AppendFormat("\t\t\t\t\tmap.NotNullable({0});\r\n", rel.NullableDirect ? "false" : "true");
				builderMapping.AppendFormat("\t\t\t\t\tmap.Cascade(Cascade.{0});\r\n", rel.CascadeStyleDirect);
				builderMapping.AppendFormat("\t\t\t\t\tmap.Lazy({0});\r\n", rel.LazyLoadingDirect ? "LazyRelation.Proxy" : "LazyRelation.NoLazy");
				builderMapping.AppendFormat("\t\t\t\t}});\r\n");
			}
		}

		/// <summary>
		/// Handles child FKs, meaning other tables that reference this one, and emits the inverse
		/// side: a one-to-one property or an inverse IList bag.
		/// </summary>
		private void EmitBags()
		{
			MetaDataTable md = Model.MetaData;
			List<MetaDataForeignKey> allReferencingFks = md.ForeignKeys.Where(t => !t.IsParent).ToList();
			List<MetaDataForeignKey> fks = GetUsedForeignKeys(allReferencingFks);

			foreach (MetaDataForeignKey fk in fks)
			{
				TableModel referencingModel = ModelContainer.DrawingTableModels.SingleOrDefault(t => t.Owner == fk.Reference.Owner && t.Name == fk.Reference.TableName);
				// When the child's references are named by FK, the FK is skipped unless both
				// Generate and GenerateInverse are set.
				if (!string.IsNullOrEmpty(referencingModel.References[0].NameOfRepresentingFK))
				{
					DbRelationship rel = referencingModel.References.Single(key => key.NameOfRepresentingFK == fk.Name);
					if (!(rel.GenerateInverse && rel.Generate)) continue;
				}
				// fkinverse is the same constraint as seen from the child's metadata (IsParent
				// true). Its BaseColumnNames are the child's columns, used as the bag key. Single
				// throws unless exactly one match exists across all models.
				MetaDataForeignKey fkinverse = ModelContainer.DrawingTableModels.SelectMany(t => t.MetaData.ForeignKeys).Single(f => f.Name == fk.Name && f.IsParent);
				bool multiplefksOnSameTable = IsMultipleFksToSameTable(fks, fk);//true se ci sono più fks verso lo stesso tavolo
				TableModel thisModel = ModelContainer.DrawingTableModels.SingleOrDefault(t => t.Owner == md.Schema && t.Name == md.Name);
				// The matching reference is the first one from the child to this table, named by
				// this FK or unnamed.
				DbRelationship rel1 = referencingModel.References.First(t => t.RefOwner == thisModel.Owner && t.RefTable == thisModel.Name && (t.NameOfRepresentingFK == fk.Name || string.IsNullOrEmpty(t.NameOfRepresentingFK)));
				string withOwner = string.IsNullOrEmpty(referencingModel.UserMapping.SetName) ?
					BuildClassName(fk.Reference.Owner, fk.Reference.TableName) : referencingModel.UserMapping.SetName;
				string withoutOwner = string.IsNullOrEmpty(referencingModel.UserMapping.ClassName) ?
					BuildClassName(fk.Reference.Owner, fk.Reference.TableName)
					: referencingModel.UserMapping.ClassName;
				if (rel1.RelType == DbRelationshipType.OneToOne)
				{
					builder.AppendFormat("\t\tpublic virtual {0} {1} {{ get; set; }}\r\n", withoutOwner, withoutOwner);
					builderMapping.AppendFormat("\t\t\tOneToOne(x => x.{0}, m => \r\n", withoutOwner);
					builderMapping.AppendFormat("\t\t\t{{\r\n");
					builderMapping.AppendFormat("\t\t\t\tm.Cascade(Cascade.{0});\r\n", rel1.CascadeStyleDirect);
					builderMapping.AppendFormat("\t\t\t\tm.Constrained(true);\r\n");
					builderMapping.AppendFormat("\t\t\t\tm.Lazy({0});\r\n", rel1.LazyLoadingInverse ? "LazyRelation.Proxy" : "LazyRelation.NoLazy");
					// PropertyReference points at the child's property named after this class,
					// which is the name EmitManyToOne gives it without a suffix.
					builderMapping.AppendFormat("\t\t\t\tm.PropertyReference(typeof({0}).GetPropertyOrFieldMatchingName(\"{1}\"));\r\n", withoutOwner, BuildClassName(thisModel));
					builderMapping.AppendFormat("\t\t\t\tm.OptimisticLock(true);\r\n");
					builderMapping.AppendFormat("\t\t\t\tm.Access(Accessor.Property);\r\n");
					builderMapping.AppendFormat("\t\t\t}});\r\n");
				}
				else
				{
					string modifier = GetFKModifier(multiplefksOnSameTable, fkinverse);
					// isRecursive is true when no SetName overrides the default name, and it adds
					// a "List" prefix. For example, child APP.ORDER_LINE gives IList<AppOrderLine>
					// ListAppOrderLine.
					bool isRecursive = BuildClassName(fk.Reference.Owner, fk.Reference.TableName) == withOwner;

					builder.AppendFormat("\t\tpublic virtual IList<{0}> {2}{1}{3} {{ get; set; }}\r\n", withoutOwner, withOwner, isRecursive ? "List" : "", modifier);
					// Each bag adds a constructor initialiser, and this keeps the constructor in
					// GenerateCode.
					listInit.AppendFormat("\t\t\t{2}{1}{3} = new List<{0}>();\r\n", withoutOwner, withOwner, isRecursive ? "List" : "", modifier);

					string colString;

					// Multi-column keys build a k => k.Name list from fk.Reference.ColumnNames and
					// emit Columns(...). Single-column keys quote the child column and emit
					// Column(...).
					if (fkinverse.BaseColumnNames.Count > 1)
						colString = fk.Reference.ColumnNames.Aggregate("", (current, bcN) => current + String.Format("k => k.Name(\"{0}\"), ", bcN)).TrimEnd(new char[] { ' ', ',' });
					else
						colString = String.Format("\"{0}\"", fkinverse.BaseColumnNames[0]);

					builderMapping.AppendFormat("\t\t\tBag(x => x.{1}{0}, colmap =>\r\n", withOwner + modifier, isRecursive ? "List" : "");
					builderMapping.AppendFormat("\t\t\t\t{{\r\n");
					builderMapping.AppendFormat("\t\t\t\t\tcolmap.Key(map => map.Column{1}({0}));\r\n", colString, fkinverse.BaseColumnNames.Count > 1 ? "s" : "");
					builderMapping.AppendFormat("\t\t\t\t\tcolmap.Inverse(true);\r\n");
					builderMapping.AppendFormat("\t\t\t\t\tcolmap.Cascade(Cascade.{0});\r\n", rel1.CascadeStyleInverse);
					builderMapping.AppendFormat("\t\t\t\t\tcolmap.Lazy({0});\r\n", rel1.LazyLoadingInverse ? "CollectionLazy.Lazy" : "CollectionLazy.NoLazy");
					builderMapping.AppendFormat("\t\t\t\t}}, map => map.OneToMany());\r\n");
				}
			}
		}

		/// <summary>
		/// True when the table of fkBase is seen twice. Names are compared without owner.
		/// </summary>
		private bool IsMultipleFksToSameTable(List<MetaDataForeignKey> fksUsed, MetaDataForeignKey fkBase)
		{
			List<string> seenTables = new List<string>();
			foreach (MetaDataForeignKey fk in fksUsed)
			{
				if (!seenTables.Contains(fk.Reference.TableName)) seenTables.Add(fk.Reference.TableName);
				else
				{
					// The check returns true only when a repeated name equals fkBase's table name,
					// so a table seen once gives false.
					if (fk.Reference.TableName == fkBase.Reference.TableName) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The suffix joins the base column names with no separator, so ["A","B"] gives "AB". Only
		/// an empty result falls back to the running Sequenciator value 0, 1, 2 and so on.
		/// </summary>
		private string GetFKModifier(bool multiplefksOnSameTable, MetaDataForeignKey fk)
		{
			string modifier = "";
			if (!multiplefksOnSameTable) return modifier;
			modifier = fk.BaseColumnNames.Aggregate("", (current, bcN) => current + bcN);
			modifier = modifier.TrimEnd(new char[] { ' ', ',' });
			if (string.IsNullOrEmpty(modifier)) modifier = (Sequenciator++).ToString();
			return modifier;
		}

		private void EmitEndClass()
		{
			string[] tblForcedPKs = Model.ForcedPrimaryKey.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			MetaDataTable md = Model.MetaData;
			// Equals and GetHashCode are emitted for a composite PK, for several forced keys, or
			// when the setting asks for them. The compared members are the PK columns, else the
			// forced keys, else all non-FK columns.
			if ((md.HasPrimaryKey && md.PrimaryKey.ColumnNames.Count > 1) || Settings.GenereteDomainEqualityComparer || tblForcedPKs.Count() > 1)
			{

				builder.AppendFormat("\r\n\t\tpublic override bool Equals(object obj)\r\n");
				builder.AppendFormat("\t\t{{\r\n");
				builder.AppendFormat("\t\t\tif (obj == null) return false;\r\n");
				builder.AppendFormat("\t\t\tvar t = obj as {0};\r\n", GeneratedClassName);
				builder.AppendFormat("\t\t\tif (t == null) return false;\r\n");
				string eq;
				if (md.HasPrimaryKey)
					eq = md.PrimaryKey.ColumnNames.Aggregate("", (current, name) => current + string.Format("{0} == t.{0} &&\r\n\t\t\t\t", ColumnClassDictionary.ContainsKey(name)? ColumnClassDictionary[name] : name));
				else if (tblForcedPKs.Count() > 1)
					eq = tblForcedPKs.Aggregate("", (current, name) => current + name + " == t." + name + " &&\r\n\t\t\t\t");
				else
					eq = md.Columns.Select(t => t.Name).Except(localFKCols).Aggregate("", (current, name) => current + name + " == t." + name + " &&\r\n\t\t\t\t");
				// Trimming removes the last separator. Keys A and B give "A == t.A &&\r\n\t\t\t\tB
				// == t.B ".
				eq = eq.TrimEnd('\t').TrimEnd('\r', '\n').TrimEnd('&');
				builder.AppendFormat("\t\t\tif ({0}) \r\n", eq);
				builder.AppendFormat("\t\t\t\treturn true;\r\n\r\n");
				builder.AppendFormat("\t\t\treturn false;\r\n");
				builder.AppendFormat("\t\t}}\r\n");
				builder.AppendFormat("\r\n\t\tpublic override int GetHashCode()\r\n");
				builder.AppendFormat("\t\t{{\r\n");
				builder.AppendFormat("\t\t\tint hash = GetType().GetHashCode();\r\n");
				// The hash starts from the type's hash and folds in each key as (hash * 397) ^
				// key.GetHashCode(), using the same member choice as Equals.
				if (md.HasPrimaryKey)
					eq = md.PrimaryKey.ColumnNames.Aggregate("", (current, name) => current + "hash = (hash * 397) ^ " + (ColumnClassDictionary.ContainsKey(name)?ColumnClassDictionary[name]: name) + ".GetHashCode();\r\n\t\t\t");
				else if (tblForcedPKs.Count() > 1)
					eq = tblForcedPKs.Aggregate("", (current, name) => current + "hash = (hash * 397) ^ " + name + ".GetHashCode();\r\n\t\t\t");
				else
					eq = md.Columns.Select(t => t.Name).Except(localFKCols).Aggregate("", (current, name) => current + "hash = (hash * 397) ^ " + name + ".GetHashCode();\r\n\t\t\t");
				eq = eq.TrimEnd('\t');
				builder.AppendFormat("\t\t\t{0}", eq);
				builder.AppendFormat("\t\t\treturn hash;\r\n");
				builder.AppendFormat("\t\t}}\r\n");
			}
			// These close the class and constructor braces opened in EmitClassName.
			builder.AppendFormat("\t}}\r\n");
			builderMapping.AppendFormat("\t\t}}\r\n");
			builderMapping.AppendFormat("\t}}\r\n");
		}

		/// <summary>
		/// With no arguments the current model is used, and its ClassName override wins. Example:
		/// "APP" and "ORDER_LINE" become "app order line", then "App Order Line", then
		/// "AppOrderLine", following the current culture's casing rules.
		/// </summary>
		private string BuildClassName(string owner = "", string tableName = "")
		{
			string src;
			if (string.IsNullOrEmpty(owner) && string.IsNullOrEmpty(tableName))
			{
				if (!string.IsNullOrEmpty(Model.UserMapping.ClassName)) return Model.UserMapping.ClassName;
				src = (Model.Owner + " " + Model.Name).Replace("_", " ");
			}
			else
			{
				src = (owner + " " + tableName).Replace("_", " ");
			}
			src = src.Trim().ToLower();
			src = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(src);
			src = src.Replace(" ", "");
			return src;
		}

		/// <summary>
		/// Keeps, in their order, only the FKs whose referenced table is among the drawn models.
		/// </summary>
		private List<MetaDataForeignKey> GetUsedForeignKeys(IEnumerable<MetaDataForeignKey> tocycle)
		{
			List<MetaDataForeignKey> fks = new List<MetaDataForeignKey>();
			foreach (MetaDataForeignKey fk in tocycle)
			{
				TableModel refModel = ModelContainer.DrawingTableModels.SingleOrDefault(t => t.Owner == fk.Reference.Owner && t.Name == fk.Reference.TableName);
				if (refModel == null)
				{
					continue;
				}
				fks.Add(fk);
			}
			return fks;
		}

		private string BuildClassName(TableModel model)
		{
			// The model's ClassName override wins; otherwise the name is built from its owner and
			// table.
			return !string.IsNullOrEmpty(model.UserMapping.ClassName) ? model.UserMapping.ClassName : BuildClassName(model.Owner, model.Name);
		}
		#endregion
	}
}
