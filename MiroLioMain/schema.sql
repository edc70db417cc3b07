-- The library database of MiroLio: projects, folders, documents and their versions.
CREATE TABLE Project (
	ID bigint PRIMARY KEY,
	Name varchar(255) NOT NULL,
	ContextPath varchar(1024),
	IsDeleted boolean NOT NULL DEFAULT false,
	CreateTime timestamp,
	UpdateTime timestamp,
	RecycleTime timestamp
);

CREATE TABLE Folder (
	ID bigint PRIMARY KEY,
	ParentID bigint NOT NULL,
	ProjectID bigint NOT NULL,
	Name varchar(255) NOT NULL,
	ContextPath varchar(1024),
	IsDeleted boolean NOT NULL DEFAULT false,
	CreateTime timestamp,
	UpdateTime timestamp,
	RecycleTime timestamp
);

CREATE TABLE Document (
	Name varchar(255) NOT NULL,
	Type varchar(32) NOT NULL,
	ParentID bigint NOT NULL,
	ProjectID bigint NOT NULL,
	IsDeleted boolean NOT NULL DEFAULT false,
	Author varchar(255),
	FolderPath varchar(1024),
	Length bigint,
	Version1 integer,
	Version2 integer,
	CreateTime timestamp,
	UpdateTime timestamp,
	RecycleTime timestamp,
	PRIMARY KEY (Name, Type, ParentID, IsDeleted)
);

CREATE TABLE DocumentAll (
	Name varchar(255) NOT NULL,
	Type varchar(32) NOT NULL,
	ParentID bigint NOT NULL,
	Version1 integer NOT NULL,
	Version2 integer NOT NULL,
	IsDeleted boolean NOT NULL DEFAULT false,
	Length bigint,
	Author varchar(255),
	Comment text,
	Content text,
	ContentBinary bytea,
	CreateTime timestamp,
	PRIMARY KEY (Name, Type, ParentID, IsDeleted, Version1, Version2)
);

CREATE TABLE Sys_New_ID (
	TableName varchar(64) PRIMARY KEY,
	NewID bigint NOT NULL
);
