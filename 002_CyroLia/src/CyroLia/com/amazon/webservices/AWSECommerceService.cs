using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace CyroLia.com.amazon.webservices
{
    [GeneratedCode("System.Xml", "2.0.50727.832")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2006-09-18")]
    [Serializable]
    public class MultiOperation
    {
        #region Properties
        public Help Help
        {
            get { return this.helpField; }
            set { this.helpField = value; }
        }

        public ItemSearch ItemSearch
        {
            get { return this.itemSearchField; }
            set { this.itemSearchField = value; }
        }

        public ItemLookup ItemLookup
        {
            get { return this.itemLookupField; }
            set { this.itemLookupField = value; }
        }

        public ListSearch ListSearch
        {
            get { return this.listSearchField; }
            set { this.listSearchField = value; }
        }

        public ListLookup ListLookup
        {
            get { return this.listLookupField; }
            set { this.listLookupField = value; }
        }

        public CustomerContentSearch CustomerContentSearch
        {
            get { return this.customerContentSearchField; }
            set { this.customerContentSearchField = value; }
        }

        public CustomerContentLookup CustomerContentLookup
        {
            get { return this.customerContentLookupField; }
            set { this.customerContentLookupField = value; }
        }

        public SimilarityLookup SimilarityLookup
        {
            get { return this.similarityLookupField; }
            set { this.similarityLookupField = value; }
        }

        public SellerLookup SellerLookup
        {
            get { return this.sellerLookupField; }
            set { this.sellerLookupField = value; }
        }

        public CartGet CartGet
        {
            get { return this.cartGetField; }
            set { this.cartGetField = value; }
        }

        public CartAdd CartAdd
        {
            get { return this.cartAddField; }
            set { this.cartAddField = value; }
        }

        public CartCreate CartCreate
        {
            get { return this.cartCreateField; }
            set { this.cartCreateField = value; }
        }

        public CartModify CartModify
        {
            get { return this.cartModifyField; }
            set { this.cartModifyField = value; }
        }

        public CartClear CartClear
        {
            get { return this.cartClearField; }
            set { this.cartClearField = value; }
        }

        public TransactionLookup TransactionLookup
        {
            get { return this.transactionLookupField; }
            set { this.transactionLookupField = value; }
        }

        public SellerListingSearch SellerListingSearch
        {
            get { return this.sellerListingSearchField; }
            set { this.sellerListingSearchField = value; }
        }

        public SellerListingLookup SellerListingLookup
        {
            get { return this.sellerListingLookupField; }
            set { this.sellerListingLookupField = value; }
        }

        public BrowseNodeLookup BrowseNodeLookup
        {
            get { return this.browseNodeLookupField; }
            set { this.browseNodeLookupField = value; }
        }
        #endregion

        #region Variables

        private Help helpField;

        private ItemSearch itemSearchField;

        private ItemLookup itemLookupField;

        private ListSearch listSearchField;

        private ListLookup listLookupField;

        private CustomerContentSearch customerContentSearchField;

        private CustomerContentLookup customerContentLookupField;

        private SimilarityLookup similarityLookupField;

        private SellerLookup sellerLookupField;

        private CartGet cartGetField;

        private CartAdd cartAddField;

        private CartCreate cartCreateField;

        private CartModify cartModifyField;

        private CartClear cartClearField;

        private TransactionLookup transactionLookupField;

        private SellerListingSearch sellerListingSearchField;

        private SellerListingLookup sellerListingLookupField;

        private BrowseNodeLookup browseNodeLookupField;

        #endregion
    }

    [GeneratedCode("System.Xml", "2.0.50727.832")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2006-09-18")]
    [Serializable]
    public class MultiOperationResponse
    {
        #region Properties
        public OperationRequest OperationRequest
        {
            get { return this.operationRequestField; }
            set { this.operationRequestField = value; }
        }

        public HelpResponse HelpResponse
        {
            get { return this.helpResponseField; }
            set { this.helpResponseField = value; }
        }

        public ItemSearchResponse ItemSearchResponse
        {
            get { return this.itemSearchResponseField; }
            set { this.itemSearchResponseField = value; }
        }

        public ItemLookupResponse ItemLookupResponse
        {
            get { return this.itemLookupResponseField; }
            set { this.itemLookupResponseField = value; }
        }

        public ListSearchResponse ListSearchResponse
        {
            get { return this.listSearchResponseField; }
            set { this.listSearchResponseField = value; }
        }

        public ListLookupResponse ListLookupResponse
        {
            get { return this.listLookupResponseField; }
            set { this.listLookupResponseField = value; }
        }

        public CustomerContentSearchResponse CustomerContentSearchResponse
        {
            get { return this.customerContentSearchResponseField; }
            set { this.customerContentSearchResponseField = value; }
        }

        public CustomerContentLookupResponse CustomerContentLookupResponse
        {
            get { return this.customerContentLookupResponseField; }
            set { this.customerContentLookupResponseField = value; }
        }

        public SimilarityLookupResponse SimilarityLookupResponse
        {
            get { return this.similarityLookupResponseField; }
            set { this.similarityLookupResponseField = value; }
        }

        public SellerLookupResponse SellerLookupResponse
        {
            get { return this.sellerLookupResponseField; }
            set { this.sellerLookupResponseField = value; }
        }

        public CartGetResponse CartGetResponse
        {
            get { return this.cartGetResponseField; }
            set { this.cartGetResponseField = value; }
        }

        public CartAddResponse CartAddResponse
        {
            get { return this.cartAddResponseField; }
            set { this.cartAddResponseField = value; }
        }

        public CartCreateResponse CartCreateResponse
        {
            get { return this.cartCreateResponseField; }
            set { this.cartCreateResponseField = value; }
        }

        public CartModifyResponse CartModifyResponse
        {
            get { return this.cartModifyResponseField; }
            set { this.cartModifyResponseField = value; }
        }

        public CartClearResponse CartClearResponse
        {
            get { return this.cartClearResponseField; }
            set { this.cartClearResponseField = value; }
        }

        public TransactionLookupResponse TransactionLookupResponse
        {
            get { return this.transactionLookupResponseField; }
            set { this.transactionLookupResponseField = value; }
        }

        public SellerListingSearchResponse SellerListingSearchResponse
        {
            get { return this.sellerListingSearchResponseField; }
            set { this.sellerListingSearchResponseField = value; }
        }

        public SellerListingLookupResponse SellerListingLookupResponse
        {
            get { return this.sellerListingLookupResponseField; }
            set { this.sellerListingLookupResponseField = value; }
        }

        public BrowseNodeLookupResponse BrowseNodeLookupResponse
        {
            get { return this.browseNodeLookupResponseField; }
            set { this.browseNodeLookupResponseField = value; }
        }
        #endregion

        #region Variables

        private OperationRequest operationRequestField;
        private HelpResponse helpResponseField;
        private ItemSearchResponse itemSearchResponseField;
        private ItemLookupResponse itemLookupResponseField;
        private ListSearchResponse listSearchResponseField;
        private ListLookupResponse listLookupResponseField;
        private CustomerContentSearchResponse customerContentSearchResponseField;
        private CustomerContentLookupResponse customerContentLookupResponseField;
        private SimilarityLookupResponse similarityLookupResponseField;
        private SellerLookupResponse sellerLookupResponseField;
        private CartGetResponse cartGetResponseField;
        private CartAddResponse cartAddResponseField;
        private CartCreateResponse cartCreateResponseField;
        private CartModifyResponse cartModifyResponseField;
        private CartClearResponse cartClearResponseField;
        private TransactionLookupResponse transactionLookupResponseField;
        private SellerListingSearchResponse sellerListingSearchResponseField;
        private SellerListingLookupResponse sellerListingLookupResponseField;
        private BrowseNodeLookupResponse browseNodeLookupResponseField;

        #endregion
    }
}
