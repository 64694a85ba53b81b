/*
 * Supplies fixed key strings as static read-only properties, each returning the same literal on
 * every call. PublishedFullFileNames, PublishedEntityIds and PendingPublication match member names
 * that PendingReporter looks up among job parameters.
 */
namespace Ixsato.EVVETIA.Common4VLT.VaultPublisher {
  
  public class PublishersKeyWords {
		public static string EntityClassId => "EntityClassId";
		public static string EntityId => "EntityId";
		public static string SourceEntityClassId => "SourceEntityClassId";
		public static string SourceEntityId => "SourceEntityId";
		public static string PublishingEntityClassId => "PublishingEntityClassId";
		public static string PublishingEntityId => "PublishingEntityId";
		public static string PublishedFullFileNames => "PublishedFullFileNames";
		/// <summary>
		/// Returns the plural "PublishedFileNames"; likewise PublishedFilePath returns
		/// "PublishedFilePaths".
		/// </summary>
		public static string PublishedFileName => "PublishedFileNames";
		public static string PublishedFilePath => "PublishedFilePaths";
		public static string PublishedFileNameWithoutExtension => "PublishedFileNameWithoutExtension";
		public static string PublishedEntityIds => "PublishedEntityIds";
		public static string PublishedEntityClassId => "PublishedEntityClassId";
		public static string PromisedFullFileNames => "PromisedFullFileNames";
		public static string PendingPublication => "PendingPublication";
		public static string ConfigNames => "ConfigNames";
		public static string FileLink => "FileLink";
		public static string PublishingDirectionType => "PublishingDirectionType";
		public static string PublishingModuleType => "PublishingModuleType";
		public static string UseIconWhenThumbVoid => "UseIconWhenThumbVoid";
	}
}
