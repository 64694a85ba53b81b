using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;

namespace ErpCnn2g.LocalConfiguration
{
    [Obsolete("Původní verze lokální konfigurace - nyní používat LocalConfigXml2")]
    internal class LocalConfigXml1
    {
        private string _localConfigOldFullFileName;            // Celé jméno konfiguračního souboru
        private List<LocalConfigCommandItem> _commands;           // Konfigurace příkazů v SubMenu
        private bool _diagModeEnable;
        private bool _mockModeEnable;
        private bool _ignoreAddons;
        private bool _autoInitImport;
        private string _server;                                  // Jméno nebo IP adresa serveru
        private string _userName;                                // Přihlašovací jméno  Autodesk Vault
        private string _password;                                // Heslo uživatele
        private TraceLevel _loggingLevel;                        // Úroveň logování 
        private bool _rawMaterialBOMRows;                        // Má se zkopírovat položkz se surovinami?
        private string _hiddenCommandsCfg;                       // Konfigurace skrývání příkazů
        private string _sendToDiCmdDisplayName;                  // Jméno příkazu Přenos do DI
        private List<LocalConfigErpDataTab> _erpDataTabs;        // Jaké tabs (záložky) se mají zobrazit
        private XmlDocument _localConfigXml;                     // Xml document načtený ze souboru "ErpCnn2g.xml"


        /// <summary>
        /// The lists are created only here, so a second GetValuesFromXml call appends the same
        /// commands and tabs again.
        /// </summary>
        public LocalConfigXml1() 
        {
            _commands = new List<LocalConfigCommandItem>();
            _erpDataTabs = new List<LocalConfigErpDataTab>();
            InitializeComponents();
        }

        /*
         * 
         * Inicializace proměnných
         * 
         */
        private void InitializeComponents()
        {
            // Relative path, resolved against the process working directory when the file is
            // loaded.
            _localConfigOldFullFileName = @"Doc\ErpCnn2g.xml";
            // These defaults last only until GetValuesFromXml runs. Each reader assigns without a
            // check, so a missing inner element gives null or false instead of keeping them, and a
            // missing Logger throws.
            _loggingLevel = TraceLevel.Verbose;
            _rawMaterialBOMRows = true;
            _hiddenCommandsCfg = "false;;;false;;;false;;;false;;;true;;;true;;";
            _sendToDiCmdDisplayName = "Přenos  do DI";
        }

        /*
         * Zpracovani konfiguračního souboru
         */
        internal void GetValuesFromXml()
        {
            // Load must run first, because every reader below works on the document it stores. The
            // readers go through the ErpCnn2g root, which must exist.
            Load(LocalConfigOldFullFileName);    // načtení konfiguračního souboru
            // An absent Commands or ErpDataTabs element gives an empty node list, so nothing is
            // added and no error is raised.
            GetCommands(); // načti konfigurace příkazu z SubMenu           
            GetTabs();
            // Diagnostics, JobProcessorCredentialsFix, LoggingLevel, RawMaterialBOMRows,
            // SendToDiCmdDisplayName and HiddenCommands must all exist under the root. Each reader
            // uses the selected node without a null check.
            GetDiagnosticValues();  // načti konfiguraci Diagnostics      
            GetJobProcessorCredentialFixValues();
            GetLoggingValues(); // načti konfiguraci Logging  
            GetRawMaterialBOMRowsValues(); // načti konfiguraci položek se surovinami  
            GetSendToDiCmdDisplayNameValues(); // načti konfiguraci jména příkazu přenos do DI
            GetHiddenCommands(); // načti konfiguraci skrytých příkazů
        }

        /*
         * 
         * Načtení dat konfiguračního souboru
         * 
         */
        internal void Load(string localConfigOldFullFileName)
        {
            // load xml file
            LocalConfigOldFullFileName = localConfigOldFullFileName;
            XmlDocument doc = new XmlDocument();
            // With no resolver, the loader does not fetch external DTDs or entities that the file
            // refers to.
            doc.XmlResolver = null;
            doc.Load(localConfigOldFullFileName);

            // Stored only after a successful parse, so a failing Load keeps the previous document,
            // though the file name is already updated.
            LocalConfigXml = doc;
        }

        /*
         * Získání dat do subMenu
         */
        private void GetCommands()
        {                 
            // vyberu všechny prvky <command></command>, které jsou uvnitř <commands>
            XmlNodeList nodeList = LocalConfigXml.SelectNodes(XmlRootText + "/" + CommandsText + "/" + CommandText); 
            foreach (XmlNode node in nodeList)
            {                
                LocalConfigCommandItem cmdItem = new LocalConfigCommandItem();

                // Throws LocalConfigurationException when the Command element has no DisplayName
                // child.
                cmdItem.DisplayName = GetDisplayName(node);                
                cmdItem.CreateTab = GetEnableCommnadValue(node, CreateTabText);

                // If ClassId or Guid appears more than once, the last one wins, while for
                // DisplayName the first one is used.
                foreach (XmlNode subnode in node.ChildNodes)
                {
                    switch (subnode.Name)
                    {
                        case ErpCnn2g.LocalConfiguration.LocalConfigurationXml1.ClassIdText:
                            cmdItem.ClassId = subnode.InnerText;
                            break;
                        case ErpCnn2g.LocalConfiguration.LocalConfigurationXml1.GuidText:
                            cmdItem.Guid = subnode.InnerText;
                            break;                        
                        default:
                            break;
                    }
                }

                Commands.Add(cmdItem);
            }            
        }

        /// <summary>
        /// získání jména nodu v submenu (displayName)
        /// </summary>
        /// <param name="node">node, kde je zapsáno jméno node v submenu</param>
        /// <returns>displayName - jméno node</returns>
        private string GetDisplayName(XmlNode node)
        {
            // Returns the first match; later DisplayName elements are ignored.
            foreach (XmlNode subnode in node.ChildNodes)
            {
                if (subnode.Name == ErpCnn2g.LocalConfiguration.LocalConfigurationXml1.DisplayNameText)
                    return subnode.InnerText;
            }
            throw new LocalConfigurationException(@"Missing XML node: 'DisplayName'.");
        }

        /*
         * Získání dat do erp_Data tabu
         */
        private void GetTabs()
        {            
            // vyberu všechny prvky <ErpDataTab></ErpDataTab>, které jsou uvnitř <ErpDataTabs>

            XmlNodeList nodeList = LocalConfigXml.SelectNodes(XmlRootText + "/" +
                                                              ErpDataTabsText + "/" + ErpDataTabText);
            foreach (XmlNode node in nodeList)
            {
                LocalConfigErpDataTab erpDataTabItem = new LocalConfigErpDataTab();

                // Like commands, a tab without a DisplayName child stops the whole read with
                // LocalConfigurationException.
                erpDataTabItem.DisplayName = GetDisplayName(node);
                erpDataTabItem.CreateTab = GetEnableCommnadValue(node, CreateTabText);

                foreach (XmlNode subnode in node.ChildNodes)
                {
                    switch (subnode.Name)
                    {
                        case ErpCnn2g.LocalConfiguration.LocalConfigurationXml1.ClassIdText:
                            erpDataTabItem.ClassId = subnode.InnerText;
                            break;
                        case ErpCnn2g.LocalConfiguration.LocalConfigurationXml1.GuidText:
                            erpDataTabItem.Guid = subnode.InnerText;
                            break;                        
                        default:
                            break;
                    }
                }
                ErpDataTabs.Add(erpDataTabItem);
            }       
        }

        /*
         * Získání dat do diagnostic módu
         */
        private void GetDiagnosticValues()
        {
            // vyberu node: <diagnostic></diagnostic>, který je uvnitř <root>
            XmlNode node = LocalConfigRoot.SelectSingleNode(DiagnosticsText);
                            
            DiagModeEnable = GetEnableCommnadValue(node, DiagModeEnableText);
            MockModeEnable = GetEnableCommnadValue(node, MockModeEnableText);
            // The element name is IgnoreAddOns with a capital O. XML names are case-sensitive, so
            // an element spelled IgnoreAddons reads as false.
            IgnoreAddons = GetEnableCommnadValue(node, IgnoreAddonsText);
            AutoInitImport = GetEnableCommnadValue(node, AutoInitImportText);
        }

        /*
         * Získání přihlašovacích údajů pro Job Processor
         */
        private void GetJobProcessorCredentialFixValues()
        {
            // vyberu node: <JobProcessorCredentialsFix></JobProcessorCredentialsFix>, který je uvnitř <root>
            XmlNode node = LocalConfigRoot.SelectSingleNode(JobProcessorCredentialsFixText);

            // Each missing child leaves its property null.
            Server = GetStringValue(node, ServerText);
            UserName = GetStringValue(node, UserNameText);
            Password = GetStringValue(node, PasswordText);
        }

        /*
         * Získání dat do Loggingu       
         */
        private void GetLoggingValues()
        {
            // vyberu node: <LoggingLevel></LoggingLevel>, který je uvnitř <root>
            XmlNode node = LocalConfigRoot.SelectSingleNode(LoggingLevelText);

            // The level sits in a nested element, e.g.
            // <LoggingLevel><Logger>text</Logger></LoggingLevel>.
            LoggingLevel = ConvertStingToLogginLevel(GetStringValue(node, LoggerText));
        }

        /// <summary>
        /// Převod textu na enum
        /// </summary>
        /// <param name="value">Text uvedený v konfiguračním souboru</param>
        /// <returns>TraceLevel</returns>
        /// <exception cref="LocalConfigurationException">X</exception>
        private TraceLevel ConvertStingToLogginLevel(string value)
        {
            // Exact, case-sensitive match. A null value from a missing Logger matches no case and
            // also throws.
            switch (value)
            {
                default:
                    throw new LocalConfigurationException(@"Incorrect data in XML file: '" + LoggingLevelText +
                                                           "' = " + value + ".");
                case ErpCnn2g.LocalConfiguration.LocalConfigurationXml1.TraceLevelOffText:
                    return TraceLevel.Off;
                case ErpCnn2g.LocalConfiguration.LocalConfigurationXml1.TraceLevelErrorText:
                    return TraceLevel.Error;
                case ErpCnn2g.LocalConfiguration.LocalConfigurationXml1.TraceLevelWarningText:
                    return TraceLevel.Warning;
                case ErpCnn2g.LocalConfiguration.LocalConfigurationXml1.TraceLevelInfoText:
                    return TraceLevel.Info;
                case ErpCnn2g.LocalConfiguration.LocalConfigurationXml1.TraceLevelVerboseText:
                    return TraceLevel.Verbose;
            }
        }

        /*
         * Získání dat položek se surovinami
         */
        private void GetRawMaterialBOMRowsValues()
        {
            // vyberu node: <RawMaterialBOMRows></RawMaterialBOMRows>, který je uvnitř <root>
            XmlNode node = LocalConfigRoot.SelectSingleNode(RawMaterialBOMRowsText);

            // The flag is read from a child with the same name as its parent, e.g.
            // <RawMaterialBOMRows><RawMaterialBOMRows>true</RawMaterialBOMRows></RawMaterialBOMRows>.
            RawMaterialBOMRows = GetEnableCommnadValue(node, RawMaterialBOMRowsText);
        }

        /// <summary>
        /// Získání dat do jména příkazu přenos do DI
        /// </summary>
        private void GetSendToDiCmdDisplayNameValues()
        {
            // vyberu node: <SendToDiCmdDisplayName></SendToDiCmdDisplayName>, který je uvnitř <root>
            XmlNode node = LocalConfigRoot.SelectSingleNode(SendToDiCmdDisplayNameText);

            // Same nesting as RawMaterialBOMRows. A missing inner element sets the name to null.
            SendToDiCmdDisplayName = GetStringValue(node, SendToDiCmdDisplayNameText);
        }

        /*
         * Získání dat do Skrytých příkazů
         */
        private void GetHiddenCommands()
        {
            // vyberu node: <HiddenCommands></HiddenCommands>, který je uvnitř <root>
            XmlNode node = LocalConfigRoot.SelectSingleNode(HiddenCommandsText);

            // Same nesting. The string replaces the default as read, and is null when the inner
            // element is missing.
            HiddenCommandsCfg = GetStringValue(node, HiddenCommandsText);
        }


        /// <summary>
        /// Get lokal configuration from non command
        /// </summary>
        /// <param name="root">path from local configuration</param>
        /// <returns>string value from lokal configuration</returns>
        private string GetValue(string root)
        {
            // The path is evaluated from the ErpCnn2g root element, not from the document.
            XmlNode node = LocalConfigRoot.SelectSingleNode(root);
            if (node == null)
                throw new LocalConfigurationException(@"Missing XML node: '" + root + "'.");
            return node.InnerText;           
        }

        /*
         * Získání childNode z node se jménem childNodeName
         */
        private string GetStringValue(XmlNode node, string childNodeName)
        {
            // InnerText joins all descendant text. The first matching child wins.
            foreach (XmlNode subnode in node.ChildNodes)
            {
                if (subnode.Name == childNodeName)
                    return subnode.InnerText;
            }
            // pokud node neobsahuje childNode se jménem childNodeName, pak ...
            return null;
        }

        /*
         * Je daný node aktivní?
         */
        private bool GetEnableCommnadValue(XmlNode node, string childNodeName)
        {
            foreach (XmlNode subnode in node.ChildNodes)
            {
                if (subnode.Name == childNodeName)
                {
                    // Convert.ToBoolean accepts "true" or "false" in any case, with surrounding
                    // white space. Empty or other text throws FormatException, which is not caught
                    // here.
                    if (Convert.ToBoolean(subnode.InnerText))
                        return true;
                    else
                        return false;
                }
            }
            // pokud node neobsahuje childNode se jménem childNodeName, pak ...
            return false;
        }

        /// <summary>
        /// Do node root vloží element dle textu newElement
        /// </summary>
        /// <param name="root">Root node name</param>
        /// <param name="newElement">Insert text</param>
        /// <exception cref="LocalConfigurationException">X</exception>
        private void AddNode(string root, string newElement)
        {
            // The path is relative to the root element. The new element goes last, with no
            // namespace. Changes stay in memory, since this class never saves the document.
            XmlNode rootNode = LocalConfigRoot.SelectSingleNode(root);
            if (rootNode == null)
                throw new LocalConfigurationException(@"Master node: '" + root + "' no exist.");

            XmlNode newNode = LocalConfigXml.CreateNode(XmlNodeType.Element, newElement, "");
            rootNode.AppendChild(newNode);
        }

        /// <summary>
        /// Do node root vloží element dle textu newElement a nastaví hodnotu value
        /// </summary>
        /// <param name="root">Root node name</param>
        /// <param name="newElement">new Node name</param>
        /// <param name="value">new node value</param>
        /// <exception cref="LocalConfigurationException">X</exception>
        private void AddNode(string root, string newElement, object value)
        {
            XmlNode rootNode = LocalConfigRoot.SelectSingleNode(root);
            if (rootNode == null)
                throw new LocalConfigurationException(@"Master node: '" + root + "' no exist.");
            
            XmlNode newNode = LocalConfigXml.CreateNode(XmlNodeType.Element, newElement, "");
            // The text is value.ToString(), so a bool is written as "True" or "False", and a null
            // value throws.
            newNode.InnerText = value.ToString();
            rootNode.AppendChild(newNode);
        }

        /// <summary>
        /// získání node v konfiguračním souboru podle atributu
        /// </summary>
        /// <param name="root">Kde hledat určitý atribut</param>
        /// <param name="attribute">Název hledaného atributu</param>
        /// <returns>XmlNode</returns>
        /// <exception cref="LocalConfigurationException">X</exception>
        private XmlNode GetXmlNodeByAttribute(string root, string attribute)
        {
            // Returns the attribute node itself, not its element, taken from the first direct
            // child that carries it.
            XmlNode rootNode = LocalConfigRoot.SelectSingleNode(root);
            if (rootNode == null)
                throw new LocalConfigurationException(@"'" + root + "' no exist.");

            XmlNode node;            
            foreach(XmlNode childNode in rootNode.ChildNodes)
            {
                node = childNode.Attributes.GetNamedItem(attribute);
                if (node != null)
                    return node;
            }           
            throw new LocalConfigurationException(@"Attribut: '" + attribute + @"' no exist.");
        }

        /// <summary>
        /// Nalezení elementu z node
        /// </summary>
        /// <param name="root">Kde hledat element</param>
        /// <param name="element">Hledaný element</param>
        private string GetElementPath(string root, string element)
        {
            // Unlike GetValue and AddNode, this path is evaluated from the document, so it must
            // start with the root element name. A missing node or element throws
            // NullReferenceException.
            XmlNode node = LocalConfigXml.SelectSingleNode(root);
            return node.SelectSingleNode(element).InnerText;
        }

        /// <summary>
        /// true pokud v node root existuje element
        /// </summary>
        /// <param name="root">Kdé hledat element</param>
        /// <param name="element">Jméno hledaného elmentu</param>
        private bool IsNodeExist(string root, string element)
        {
            // Uses the same document-based path as GetElementPath. Only the outer node must exist;
            // a missing element gives false.
            XmlNode node = LocalConfigXml.SelectSingleNode(root);
            return node.SelectSingleNode(element) != null ;
        }

        private string LocalConfigOldFullFileName { get => _localConfigOldFullFileName; set => _localConfigOldFullFileName = value; }
        internal List<LocalConfigCommandItem> Commands { get => _commands; set => _commands = value; }
        internal bool DiagModeEnable { get => _diagModeEnable; set => _diagModeEnable = value; }
        internal bool MockModeEnable { get => _mockModeEnable; set => _mockModeEnable = value; }
        internal bool IgnoreAddons { get => _ignoreAddons; set => _ignoreAddons = value; }
        internal bool AutoInitImport { get => _autoInitImport; set => _autoInitImport = value; }
        internal string Server { get => _server; set => _server = value; }
        internal string UserName { get => _userName; set => _userName = value; }
        internal string Password { get => _password; set => _password = value; }
        internal TraceLevel LoggingLevel { get => _loggingLevel; set => _loggingLevel = value; }
        internal bool RawMaterialBOMRows { get => _rawMaterialBOMRows; set => _rawMaterialBOMRows = value; }
        internal string HiddenCommandsCfg { get => _hiddenCommandsCfg; set => _hiddenCommandsCfg = value; }
        internal string SendToDiCmdDisplayName { get => _sendToDiCmdDisplayName; set => _sendToDiCmdDisplayName = value; }
        internal List<LocalConfigErpDataTab> ErpDataTabs { get => _erpDataTabs; set => _erpDataTabs = value; }
        private XmlDocument LocalConfigXml { get => _localConfigXml; set => _localConfigXml = value; }
        /// <summary>
        /// Evaluated again on every access, and null when the document has no ErpCnn2g root.
        /// </summary>
        private XmlNode LocalConfigRoot { get => LocalConfigXml.SelectSingleNode(XmlRootText); }

        #region konfigurace - obsah tagů - ROOT
        private string XmlRootText { get => @"ErpCnn2g"; }

        private string CommandsText { get => @"Commands"; }
        private string CommandText { get => @"Command"; }

        private string ErpDataTabsText { get => @"ErpDataTabs"; }
        private string ErpDataTabText { get => @"ErpDataTab"; }

        private string DiagnosticsText { get => @"Diagnostics"; }

        private string JobProcessorCredentialsFixText { get => @"JobProcessorCredentialsFix"; }

        private string CreateTabText { get => @"CreateTab"; }
        private string ClassIdText { get => @"ClassId"; }
        private string GuidText { get => @"Guid"; }
        private string DiagModeEnableText { get => @"DiagModeEnable"; }
        private string MockModeEnableText { get => @"MockModeEnable"; }
        private string IgnoreAddonsText { get => @"IgnoreAddOns"; }
        private string AutoInitImportText { get => @"AutoInitImport"; }
        private string ServerText { get => @"Server"; }
        private string UserNameText { get => @"UserName"; }
        private string PasswordText { get => @"Password"; }
        private string LoggingLevelText { get => @"LoggingLevel"; }
        private string LoggerText { get => @"Logger"; }
        private string RawMaterialBOMRowsText { get => @"RawMaterialBOMRows"; }
        private string SendToDiCmdDisplayNameText { get => @"SendToDiCmdDisplayName"; }
        private string HiddenCommandsText { get => @"HiddenCommands"; }
        #endregion
    }
}
